using System.Collections.Generic;
using UnityEngine;

public enum PartyCategory { Bg, Floor, Audio, Light, Music }

/// <summary>
/// How a grid lays out its list: cells of cellSize, columns to a row.
/// </summary>
public struct GridInfo
{
    public Vector2 cellSize;
    public int columns;

    public GridInfo(Vector2 cellSize, int columns)
    {
        this.cellSize = cellSize;
        this.columns = columns;
    }
}

public static class PartyCategoryExtensions
{
    // Every list holds at least three items, because the guide points at the third.
    private static readonly Dictionary<PartyCategory, int> s_ItemCount = new Dictionary<PartyCategory, int>
    {
        { PartyCategory.Bg, 6 },
        { PartyCategory.Floor, 6 },
        { PartyCategory.Audio, 4 },
        { PartyCategory.Light, 4 },
        { PartyCategory.Music, 3 },
    };

    public static int GetCount(this PartyCategory category)
    {
        return s_ItemCount[category];
    }

    /// <summary>The rewarded-video key of an item, for example "party_bg_002".</summary>
    public static string GetRVKey(this PartyCategory category, int index)
    {
        return string.Format("party_{0}_{1:D3}", category.ToString().ToLower(), index);
    }

    /// <summary>The Resources path of an item's scene prefab, for example "Party/Bg/bg_002".</summary>
    public static string GetItemScenePrefabsName(this PartyCategory category, int index)
    {
        return string.Format("Party/{0}/{1}_{2:D3}", category, category.ToString().ToLower(), index);
    }

    /// <summary>Music lists are one column of wide cells; the others two columns of square ones.</summary>
    public static GridInfo GetGridInfo(this PartyCategory category)
    {
        if (category == PartyCategory.Music)
            return new GridInfo(new Vector2(240, 100), 1);
        return new GridInfo(new Vector2(120, 120), 2);
    }
}
