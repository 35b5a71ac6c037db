// Stand-in for the OneSignal push SDK: registration is logged; no push service is reached.
using UnityEngine;

public static class OneSignal
{
    public static void Init(string appId)
    {
        Debug.Log("OneSignal registered: " + appId);
    }

    public static void Init(string appId, string googleProjectNumber)
    {
        Debug.Log("OneSignal registered: " + appId + ", Google project " + googleProjectNumber);
    }
}
