// Part of the plain stand-in for the game engine: a stand-in Android device instead of the Java bridge.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)Answer(fieldName, null);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Answer(methodName, args);
        }

        // The device: the player's activity, its package manager, a launch intent for each installed package.
        object Answer(string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    return EngineHost.InstalledPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null;
            }
            throw new Exception("The stand-in device has no " + className + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
