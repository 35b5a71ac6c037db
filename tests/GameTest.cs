using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using ObreDor.Social;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        foreach (var type in typeof(Window).Assembly.GetTypes())
        {
            // The server stand-in's config stays as fetched; the tests only read what they fetched.
            if (!type.Name.Contains('<') && !type.ContainsGenericParameters && type.Namespace != "Parse") ResetStatics(type);
        }
        Advertisement.outcome = ShowResult.Finished;
    }

    // Static fields back to their defaults; kept collections emptied; a kept SDK object's flags cleared.
    static void ResetStatics(Type type)
    {
        foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (field.IsLiteral) continue;
            var value = field.GetValue(null);
            if (!field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            else if (value is IList) ((IList)value).Clear();
            else if (value is IDictionary) ((IDictionary)value).Clear();
            else if (value != null && value.GetType().Assembly == type.Assembly)
            {
                foreach (var flag in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(bool)))
                    flag.SetValue(value, false);
            }
        }
    }

    // A live object built inactive, so that fields can be set before it wakes (as a scene's objects are).
    protected static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    protected static bool Logged(string text)
    {
        return EngineHost.Log.Any(line => line.Contains(text));
    }

    // Logs in to the current network (VK unless chosen) as the login button does, and lets its events arrive.
    protected static ISocialNetwork LogIn()
    {
        var social = SocialNetworkManager.CurrentSocial;
        social.Init();
        social.Login();
        EngineHost.RunFrames(2);
        return social;
    }
}
