using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// Utilities for working with field properties far more easily through reflection!
/// Shouldn't be used eagerly or called every frame as it's very slow to look up by reflection. 
/// This is only really useful in things like tools, profile serialization, editor, etc
/// </summary>
public class ReflectionUtils
{
    /// <summary>
    /// Instance fields of any visibility are searched, so private fields count too; static fields
    /// are never matched.
    /// </summary>
    private const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Lazy fetch a field by name and type
    /// </summary>
    public static FieldInfo GetField(ObstacleMotorCS dataSerializable, string name, Type type) {

        if (dataSerializable != null)
        {
            FieldInfo field;
            Type objType = dataSerializable.GetType();
            if(cachedFieldsDataSerializable.ContainsKey(objType) && cachedFieldsDataSerializable[objType].ContainsKey(name))
            {
                // grab cached property
                field = cachedFieldsDataSerializable[objType][name];
            }
            else
            {
                // grab fresh property
                field = dataSerializable.GetType().GetField(name, bindingFlags);

                // A field counts only if it carries the ObstacleMotorCS attribute; otherwise null
                // is cached as a negative result.
                if (field == null || field.GetCustomAttributes(typeof(ObstacleMotorCS), true).Length == 0)
                    field = null;

                // add to cache
                if (!cachedFieldsDataSerializable.ContainsKey(objType))
                    cachedFieldsDataSerializable.Add(objType, new Dictionary<string, FieldInfo>());
                // Cache key is the runtime type and name only, so a later call with a different
                // requested type reuses the same entry.
                cachedFieldsDataSerializable[objType].Add(name, field);
            }

            // The type must match exactly; a base or derived field type returns null.
            if (field != null && field.FieldType == type)
                return field;
        }

        return null;
    }

    /// <summary>
    /// Retrieve a field's value (not very well optimized, would suggest caching the results).
    /// </summary>
    public static T GetFieldValue<T>(ObstacleMotorCS dataSerializable, string name, T defaultValue)
    {
        if (dataSerializable != null)
        {
            // This path skips the cache and reflects on every call.
            var field = dataSerializable.GetType().GetField(name, bindingFlags);
            if (field != null && field.FieldType == typeof(T) && field.GetCustomAttributes(typeof(ObstacleMotorCS), true).Length > 0)
                return (T)field.GetValue(dataSerializable);
        }
        // Returned for a null object, missing field, unmarked field or type mismatch.
        return defaultValue;
    }

    private static Dictionary<Type, Dictionary<string, FieldInfo>> cachedFieldsDataSerializable =
        new Dictionary<Type, Dictionary<string, FieldInfo>>();
}
