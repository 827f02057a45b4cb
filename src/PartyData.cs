using System.Collections.Generic;

public enum PartyScoreCategory { Decoration, Music, Lighting }

/// <summary>
/// The last party's result. Whoever ends the dance fills it before the score popup is created.
/// </summary>
public class PartyData
{
    private static PartyData s_Instance;

    private readonly Dictionary<PartyScoreCategory, int> m_CategoryScore = new Dictionary<PartyScoreCategory, int>();

    public static PartyData Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new PartyData();
            return s_Instance;
        }
    }

    public int TrophiesNum { get; set; }

    public int CurShowAddFunsNum { get; set; }

    /// <summary>True once a non-free item has been picked for the dance.</summary>
    public bool UseRvInDance { get; set; }

    /// <summary>0 for a category that has no score.</summary>
    public int GetCategoryScore(PartyScoreCategory category)
    {
        int score;
        m_CategoryScore.TryGetValue(category, out score);
        return score;
    }

    public void SetCategoryScore(PartyScoreCategory category, int score)
    {
        m_CategoryScore[category] = score;
    }
}
