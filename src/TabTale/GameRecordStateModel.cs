using UnityEngine;

namespace TabTale
{
    /// <summary>
    /// The player's record. Every value lives in PlayerPrefs and is saved at once.
    /// </summary>
    public class GameRecordStateModel
    {
        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key) != 0;
        }

        public void SetData(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public void SetData(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public void SetData(string key, bool value)
        {
            SetData(key, value ? 1 : 0);
        }

        /// <summary>A guide is enabled until SetGuideFinished is called for it.</summary>
        public bool GetGuideEnable(string guideName)
        {
            return !GetBool("Guide_Finished_" + guideName);
        }

        public void SetGuideFinished(string guideName)
        {
            SetData("Guide_Finished_" + guideName, true);
        }
    }
}
