// Stand-in for Unity (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaException): the bridge to the Android
// host's Java classes. Each Java class the game names is a small C# stand-in in stubs/AndroidHost/, reached by its Java name;
// its static methods and fields answer CallStatic and GetStatic, an object's methods answer Call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(AndroidHost.UnityPlayer) },
            { "com.aldenia.PaymentSdkV2.PaymentJoy", typeof(AndroidHost.PaymentJoy) },
            { "com.aldenia.sdk.AldeniaGameSdk", typeof(AndroidHost.AldeniaGameSdk) },
        };

        internal readonly Type javaClass;
        internal readonly object javaObject;

        internal AndroidJavaObject(object javaObject) { this.javaObject = javaObject; javaClass = javaObject.GetType(); }
        protected AndroidJavaObject(Type javaClass) { this.javaClass = javaClass; }

        internal static Type FindClass(string className)
        {
            Type t;
            if (!s_classes.TryGetValue(className, out t)) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(javaObject, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(null, methodName, args)); }
        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return Wrap<T>(f.GetValue(null));
        }

        /// <summary>
        /// Unity's Dispose releases the Java reference; here it does nothing.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string methodName, object[] args)
        {
            args = args ?? new object[0];
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in javaClass.GetMethods(flags))
            {
                // Unity picks the Java method by a signature built from the argument types; here
                // the first public method with that name and argument count is taken.
                if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
                object[] javaArgs = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    AndroidJavaObject o = args[i] as AndroidJavaObject;
                    javaArgs[i] = o != null ? o.javaObject : args[i];
                }
                try { return m.Invoke(target, javaArgs); }
                catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + javaClass.Name + "." + methodName);
        }

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value == null ? null : new AndroidJavaObject(value));
            return (T)value;
        }

        // A fresh host for a test: the Java side forgets what earlier calls left.
        internal static void ResetHost()
        {
            AndroidHost.PaymentJoy.Reset();
            AndroidHost.AldeniaGameSdk.Reset();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className)) { }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
