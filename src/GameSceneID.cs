using System;

public enum GameSceneID { None, Singroom, Spa, HairSalon, Dress, MakeUp, CoverShoot, Dress_Girl, Dress_Boy, FaceMorph, Party }

public static class GameSceneIDExtensions
{
    /// <summary>The scene's name in analytics events.</summary>
    public static string GetFlurrySceneName(this GameSceneID id)
    {
        return id.ToString();
    }

    /// <summary>The id of a level, whose name is the id's name; None for an unknown name.</summary>
    public static GameSceneID GetSceneID(string levelName)
    {
        GameSceneID id;
        return Enum.TryParse(levelName, out id) ? id : GameSceneID.None;
    }
}
