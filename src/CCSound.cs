using UnityEngine;

public enum GameAudioType { Story_Move, Story_Scale, Score_FireWork, Score_Score }

/// <summary>
/// Plays the game's sounds. Each clip comes from Resources/Sounds under its id, a GameAudioType's
/// id being its name. Nothing plays while sound is off in the record.
/// </summary>
public static class CCSound
{
    private static AudioSource s_Source;

    public static bool GetSoundEnable()
    {
        return !GameMainController.Record.GetBool("Sound_Off");
    }

    public static void Play(GameAudioType type)
    {
        Play(type.ToString());
    }

    public static void Play(string id)
    {
        if (!GetSoundEnable())
            return;
        if (s_Source == null)
            s_Source = new GameObject("CCSound").AddComponent<AudioSource>();
        s_Source.PlayOneShot(LoadClip(id));
    }

    /// <summary>Plays on the object's own AudioSource, so that Stop can end a looping sound.</summary>
    public static void Play(GameObject obj, GameAudioType type, bool loop)
    {
        if (!GetSoundEnable())
            return;
        var source = obj.GetComponent<AudioSource>();
        if (source == null)
            source = obj.AddComponent<AudioSource>();
        source.clip = LoadClip(type.ToString());
        source.loop = loop;
        source.Play();
    }

    public static void Stop(GameObject obj)
    {
        var source = obj.GetComponent<AudioSource>();
        if (source != null)
            source.Stop();
    }

    private static AudioClip LoadClip(string id)
    {
        return Resources.Load<AudioClip>("Sounds/" + id);
    }
}
