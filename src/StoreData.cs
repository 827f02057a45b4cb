using TabTale.Zenmenia;

/// <summary>
/// What the player owns, as the app store answers it.
/// </summary>
public class StoreData
{
    private static StoreData s_Instance;

    public static StoreData Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new StoreData();
            return s_Instance;
        }
    }

    public bool IsPurchased(GameProductID product)
    {
        return AppStore.IsOwned(product.ToString());
    }
}
