using UnityEngine;
using UnityEngine.UI;
using strange.extensions.injector.api;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// The start of the game scene. It keeps the record, the guide and the common mask, binds the values
/// that [Inject] properties ask for, and initialises GameData.
/// </summary>
public class GameMainController : MonoBehaviour
{
    internal static readonly InjectionBinder injectionBinder = new InjectionBinder();

    private static GameMainController s_Instance;
    private static GameRecordStateModel s_Record;
    private static GuideControl s_Guide;

    [SerializeField]
    private Image m_CommonMask;

    private bool m_TouchEnable = true;

    public static GameRecordStateModel Record
    {
        get
        {
            if (s_Record == null)
                s_Record = new GameRecordStateModel();
            return s_Record;
        }
    }

    public GameRecordStateModel gameRecord { get { return Record; } }

    /// <summary>
    /// The design stage destroys the guide once its guide is done, so a new one is made when it is
    /// missing or destroyed. It starts hidden.
    /// </summary>
    public static GuideControl Guide
    {
        get
        {
            if (s_Guide == null)
            {
                s_Guide = new GameObject("Guide").AddComponent<GuideControl>();
                s_Guide.HideHandClick();
            }
            return s_Guide;
        }
    }

    /// <summary>CCButton ignores taps while this is false.</summary>
    public static bool TouchEnable { get { return s_Instance == null || s_Instance.m_TouchEnable; } }

    void Awake()
    {
        s_Instance = this;
        injectionBinder.Bind(this);
        injectionBinder.Bind(Record);
        injectionBinder.Bind(new PartyStepControlSignal());
        injectionBinder.Inject(GameData.Instance);
        GameData.Instance.Init();
    }

    public static void SetCommonMaskAlpha(float alpha)
    {
        Color color = s_Instance.m_CommonMask.color;
        color.a = alpha;
        s_Instance.m_CommonMask.color = color;
    }

    public void SetTouchEnable(bool enable)
    {
        m_TouchEnable = enable;
    }
}
