using System.Collections.Generic;

/// <summary>
/// The game's texts. An unknown key is shown as it is.
/// </summary>
public static class GameLocalization
{
    private static readonly Dictionary<string, string> s_Texts = new Dictionary<string, string>
    {
        { "txt_common_total", "Total" },
        { "txt_common_fans", "Fans" },
    };

    public static string Get(string key)
    {
        string text;
        return s_Texts.TryGetValue(key, out text) ? text : key;
    }
}
