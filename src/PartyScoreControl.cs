/*
 * Shows the end-of-party score popup. It grows in, plays fireworks, runs every child
 * PartyScoreItem bar, counts up the fans gained, then pops in one star per trophy earned. Three
 * seconds later a guide hand points at the close button. Closing stops that pending guide,
 * destroys the popup and signals the next dance step, chosen by whether the full version is
 * purchased.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TabTale;
using TabTale.Zenmenia;

public class PartyScoreControl : GameView {
    [Inject]
    public PartyStepControlSignal partyStepSignal { get; set; }
    
    [SerializeField]
    private Text m_Score;

    [SerializeField]
    private GameObject[] m_Stars;
    
    [SerializeField]
    private ParticleSystem firework;

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private Text addFunsNum;

    private int m_StarCount;

    private int getFunsNum;

    private bool isGuidetip;
    private Coroutine guide;

	/// <summary>
	/// Stars and the popup start at scale zero so PlayStar can tween them in, and every CCButton
	/// child is routed to OnButtonClick.
	/// </summary>
	protected override void Awake()
    {
        base.Awake();
        foreach (var item in m_Stars)
        {
            item.transform.localScale = Vector3.zero;
        }

        var buttons = GetComponentsInChildren<CCButton>();
        foreach (var button in buttons)
        {
            button.onClick = OnButtonClick;
        }

        transform.localScale = Vector3.zero;
    }

    protected override void Start()
    {
        base.Start();
        transform.localScale = Vector3.zero;

        //获取能拿到的奖杯数量
        m_StarCount = PartyData.Instance.TrophiesNum;

        //启动奖杯动画
        StartCoroutine(PlayStar());

        // The counter starts hidden and is shown only when the count-up begins.
        addFunsNum.text = string.Format("Total + {0} Fans ", 0);
        addFunsNum.gameObject.SetActive(false);
        getFunsNum = PartyData.Instance.CurShowAddFunsNum;
    }

    IEnumerator PlayStar()
    {
        LeanTween.scale(gameObject, Vector3.one, 0.5f);

        yield return new WaitForSeconds(0.5f);

        //开启烟花效果
        if (firework != null)
        {
            firework.Play();
            CCSound.Play(GameAudioType.Score_FireWork);
        }

        //数字滚动
        var items = GetComponentsInChildren<PartyScoreItem>();

        //score增加
        CCSound.Play(gameObject, GameAudioType.Score_Score, true);

        foreach (var item in items)
        {
            item.PlayScore();
        }

        yield return new WaitForSeconds(2);

        //关闭相关音频
        CCSound.Stop(gameObject);

        addFunsNum.gameObject.SetActive(true);
        // The count-up runs at 500 fans per second: 1,000 fans take 2 s, and 0 fans finish at
        // once.
        var scoreAddTime = getFunsNum/500f;
        LeanTween.value(addFunsNum.gameObject, 
                        (value) => { addFunsNum.text = string.Format("{0} + {1} {2} ", GameLocalization.Get("txt_common_total"), (int)value, GameLocalization.Get("txt_common_fans")); },
                        0,
                        getFunsNum,
                        scoreAddTime);

        // The extra 0.2 s lets the count-up settle before the stars appear.
        yield return new WaitForSeconds(scoreAddTime + 0.2f);

        //奖杯动画
        for (int i = 0; i < m_StarCount; i++)
        {
            // m_StarCount, taken from PartyData.TrophiesNum, indexes m_Stars directly, so it must
            // not exceed the number of star objects.
            var star = m_Stars[i];
			LeanTween.scale(star, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutElastic);
			CCSound.Play("4.05");
            yield return new WaitForSeconds(0.2f);
        }

        // The handle is kept so closing, or any button click, can cancel the delayed guide.
        guide = StartCoroutine(showGuide());
    }

    IEnumerator showGuide()
    {
        yield return new WaitForSeconds(3.0f);
        // Records that the hand was actually shown, so a hide is requested only after it appeared.
        isGuidetip = true;
        GameMainController.Guide.ShowHandClick(closeButton.transform.position);
    }

    void OnButtonClick(CCButton button)
    {
        if (button.ButtonID == GameButtonID.Popup_Close)
        {
            ClosePopup();
        }
        // Any button, not only close, cancels the pending guide and hides a shown hand.
        if(guide != null)
        {
            StopCoroutine(guide);
            if(isGuidetip)
                GameMainController.Guide.HideHandClick();
        }
    }

    public void ClosePopup()
    {
        if (guide != null)
        {
            StopCoroutine(guide);
            if (isGuidetip)
                GameMainController.Guide.HideHandClick();
        }
        // Destroy is deferred to the end of the frame, so the signal below is still dispatched
        // from here.
        Destroy(gameObject);

        // With the full version the flow moves on to GetPride; without it, to ShowStore.
        if (StoreData.Instance.IsPurchased(GameProductID.FullVersion))
        {
            //获取排名界面
            partyStepSignal.Dispatch(DanceStep.GetPride);
        }
        else
        {
            partyStepSignal.Dispatch(DanceStep.ShowStore);
        }
    }
}
