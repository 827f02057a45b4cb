using UnityEngine;

public static class CCTool
{
    /// <summary>The length in seconds of a clip of the object's Animation.</summary>
    public static float GetAnimLength(GameObject obj, string clipName)
    {
        return obj.GetComponent<Animation>().GetClip(clipName).length;
    }
}
