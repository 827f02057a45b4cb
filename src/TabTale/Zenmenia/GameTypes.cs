using System.Collections.Generic;
using UnityEngine;

namespace TabTale.Zenmenia
{
    public enum CCColorType { None, Red, Blue, Green, Yellow, Purple, Powder, Young, Orange }

    public enum SceneStarState { Released, RV, Reward }

    public enum GameItemID
    {
        Clinic_Clip, Clinic_Spary, Clinic_Xray, Clinic_Temp, Clinic_Heart, Clinic_Inject, Clinic_Pill, Clinic_Zoom,
        spa_brush, spa_soap, spa_nozzle, spa_towel, spa_perfume,
        Homeplay_Xiezi, Homeplay_Phone, Homeplay_Baozhi, Homeplay_Penhu, Homeplay_Juanzhi,
        Feed_001, Feed_002, Feed_003, Feed_004, Feed_005, Feed_006, Feed_007, Feed_008, Feed_009
    }

    public enum GameItemChildID { None }

    public enum GameCharacterID { Girl }

    // None comes first, so Random.Range(1, 5) draws the four presets.
    public enum GameCharacterTypes { None, Ada, Bella, Kelly, Regina }

    public enum RoleMegaTypes { Head, Eyecolor, Eyebrow, Eyelash, Body }

    public enum PhoneMsgType { None = 0 }

    public enum GameProductID { None, FullVersion, AllItems }

    public static class DressCategoryExtensions
    {
        /// <summary>
        /// The lower-case name that starts a dress id, for example "top" in "top_007". Glasses
        /// give "glasses", while the colour table names them "glass", so they have no colours.
        /// </summary>
        public static string Get(this DressCategory category)
        {
            return category.ToString().ToLower();
        }
    }

    /// <summary>
    /// An animation clip of a character, the sound that goes with it and how it wraps.
    /// </summary>
    public class CCAnimationData
    {
        public string animName;
        public string soundName;
        public WrapMode wrapMode;

        public CCAnimationData(string animName, string soundName, WrapMode wrapMode)
        {
            this.animName = animName;
            this.soundName = soundName;
            this.wrapMode = wrapMode;
        }
    }

    public class CCButtonAniData
    {
        public string itemName;
        public CCAnimationData charactor_data;
    }

    public class CCDressItemData
    {
        public DressCategory category;
        public int itemIndex;
    }

    /// <summary>
    /// A scene's star costs in one state, indexed by how often the scene was completed.
    /// </summary>
    public class SceneStarValue
    {
        public SceneStarState state;
        public List<int> starValue;

        public SceneStarValue(SceneStarState state, int[] starValue)
        {
            this.state = state;
            this.starValue = new List<int>(starValue);
        }
    }

    /// <summary>
    /// A scene's progress: the items completed, its value and how often it was completed.
    /// </summary>
    public class SceneProcessData
    {
        private readonly List<GameItemID> m_CompletedItems = new List<GameItemID>();

        public GameSceneID SceneID;
        public int SceneValue;
        public int CompleteTime;

        public SceneProcessData(GameSceneID id)
        {
            SceneID = id;
        }

        public bool IsItemCompleted(GameItemID id)
        {
            return m_CompletedItems.Contains(id);
        }

        public void AddItem(GameItemID id)
        {
            if (!m_CompletedItems.Contains(id))
                m_CompletedItems.Add(id);
        }
    }
}
