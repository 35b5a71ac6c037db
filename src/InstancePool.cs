using System;
using System.Collections.Generic;

/// <summary>
/// One shared instance per type, made on the first request.
/// </summary>
public static class InstancePool
{
    private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

    public static T Get<T>() where T : new()
    {
        object instance;
        if (!instances.TryGetValue(typeof(T), out instance))
        {
            instances[typeof(T)] = instance = new T();
        }
        return (T)instance;
    }
}
