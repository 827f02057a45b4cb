// Stand-in for the Flurry analytics service behind CCFlurry: each event is written to the log.
using UnityEngine;

public static class CCFlurry
{
    public static void Count(string eventName, string key, string value)
    {
        Debug.Log(string.Format("[flurry] {0} {1}={2}", eventName, key, value));
    }
}
