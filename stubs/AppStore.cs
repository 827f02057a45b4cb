// Stand-in for the app store's billing. It owns nothing: no start, setting or example marks a
// product owned; only a test's own call to SetOwnedForTest does.
using System.Collections.Generic;

public static class AppStore
{
    static readonly HashSet<string> s_Owned = new HashSet<string>();

    public static bool IsOwned(string productId)
    {
        return s_Owned.Contains(productId);
    }

    public static void SetOwnedForTest(string productId, bool owned)
    {
        if (owned)
            s_Owned.Add(productId);
        else
            s_Owned.Remove(productId);
    }
}
