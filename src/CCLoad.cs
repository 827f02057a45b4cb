using UnityEngine;

public static class CCLoad
{
    /// <summary>Loads a prefab from Resources and instantiates it under the parent.</summary>
    public static GameObject LoadGameObject(string path, Transform parent, bool instantiateInWorldSpace)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path), parent, instantiateInWorldSpace);
    }
}
