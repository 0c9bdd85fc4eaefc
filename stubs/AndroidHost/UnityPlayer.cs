// Stand-in for the Android host's com.unity3d.player.UnityPlayer (Java): the current activity, and UnitySendMessage,
// by which Java code replies to a named object; the message arrives at the start of the next frame, as on a device.
using UnityEngine;

namespace AndroidHost
{
    public static class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.Post(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target == null) Debug.LogWarning("UnitySendMessage: no object named " + objectName);
                else target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
            });
        }
    }

    // The game's Android activity.
    public class Activity
    {
        public string getPackageName() { return Application.identifier; }
    }
}
