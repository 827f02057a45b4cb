using System.Collections.Generic;
using UnityEngine;

public enum ButtonDropStarType { None, Free }

/// <summary>
/// The drop type of each item button of the open list.
/// </summary>
public class SceneItemData
{
    private static SceneItemData s_Instance;

    private readonly Dictionary<GameObject, ButtonDropStarType> m_Objects = new Dictionary<GameObject, ButtonDropStarType>();

    public static SceneItemData Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new SceneItemData();
            return s_Instance;
        }
    }

    public void Clear()
    {
        m_Objects.Clear();
    }

    public void AddObject(GameObject obj, ButtonDropStarType type)
    {
        m_Objects[obj] = type;
    }

    /// <summary>None for an object that was not added.</summary>
    public ButtonDropStarType GetDropType(GameObject obj)
    {
        ButtonDropStarType type;
        return m_Objects.TryGetValue(obj, out type) ? type : ButtonDropStarType.None;
    }
}
