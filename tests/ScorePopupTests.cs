/*
 * Checks the party score popup: the bars, the fan count, the trophies, the close guide, and which
 * party step is sent when it closes. Open sets three category scores, the trophy count and the fan
 * count in PartyData before building the popup. It then records whatever step the popup
 * dispatches, and Close taps the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScorePopupTests : SceneTest
{
    /// <summary>
    /// The last step the popup sent. It stays null until one is sent.
    /// </summary>
    private DanceStep? m_Dispatched;

    private PartyScoreControl Open(int fans, int trophies)
    {
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Decoration, 70);
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Music, 85);
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Lighting, 30);
        PartyData.Instance.TrophiesNum = trophies;
        PartyData.Instance.CurShowAddFunsNum = fans;
        var popup = Scenes.BuildScorePopup();
        Scenes.Run(Scenes.FrameTime);
        // The listener is added after the first frame, so it only catches steps sent after setup.
        popup.partyStepSignal.AddListener(step => m_Dispatched = step);
        return popup;
    }

    private static string Text(Component popup, string path)
    {
        return popup.transform.Find(path).GetComponent<Text>().text;
    }

    private static void Close(Component popup)
    {
        Scenes.Tap(popup.transform.Find("CloseButton").GetComponent<CCButton>());
    }

    [Fact]
    public void PopupShowsTheResultThenSendsThePlayerToTheStore()
    {
        var popup = Open(1500, 2);
        Scenes.Run(10f);
        // Ten seconds is enough for every animation to finish.
        Assert.Equal(1f, popup.transform.localScale.x);
        Assert.Equal(0.3f, popup.transform.Find("Bar_Lighting/Fill").GetComponent<Image>().fillAmount, 4);
        // 0.3 * 100 rounds up to 31 in float; the text stops at the score.
        Assert.Equal("30", Text(popup, "Bar_Lighting/Score"));
        Assert.Equal("85", Text(popup, "Bar_Music/Score"));
        Assert.Equal("Total + 1500 Fans ", Text(popup, "AddFans"));
        // With two trophies, Trophy2 is shown and Trophy3 stays at scale zero.
        Assert.Equal(1f, popup.transform.Find("Trophy2").localScale.x, 3);
        Assert.Equal(0f, popup.transform.Find("Trophy3").localScale.x);
        Assert.Contains("[audio] PartyScorePopup plays Sounds/Score_Score (loop)", Log);
        // The score loop was logged as playing, but it has stopped by the end.
        Assert.False(popup.GetComponent<AudioSource>().isPlaying);
        Assert.True(GameMainController.Guide.gameObject.activeSelf);
        Assert.Equal(popup.transform.Find("CloseButton").position.x, GameMainController.Guide.transform.position.x);

        Close(popup);
        Scenes.Run(Scenes.FrameTime);
        Assert.Equal(DanceStep.ShowStore, m_Dispatched);
        // A destroyed Unity object compares equal to null, so this shows the popup has been
        // destroyed.
        Assert.True(popup == null);
        Assert.False(GameMainController.Guide.gameObject.activeSelf);
    }

    [Fact]
    public void FansCountUpAtFiveHundredASecond()
    {
        var popup = Open(1000, 0);
        // Three and a half seconds in, the count is near 500 of 1000. A little over a second later
        // it shows the full value.
        Scenes.Run(2.5f + 1f);
        Assert.InRange(int.Parse(Text(popup, "AddFans").Split(' ')[2]), 450, 550);
        Scenes.Run(1.05f);
        Assert.Equal("Total + 1000 Fans ", Text(popup, "AddFans"));
    }

    [Fact]
    public void ClosingEndsAPendingGuide()
    {
        var popup = Open(0, 1);
        Scenes.Run(4f);
        Close(popup);
        // Closing at 4 s keeps the guide hidden for the next 3 s.
        Scenes.Run(3f);
        Assert.False(GameMainController.Guide.gameObject.activeSelf);
    }

    [Fact]
    public void OwnersOfTheFullVersionGoOnToGetPride()
    {
        AppStore.SetOwnedForTest("FullVersion", true);
        try
        {
            // The popup is closed without running any frames. With FullVersion owned, it sends
            // GetPride instead of ShowStore.
            Close(Open(0, 0));
            Assert.Equal(DanceStep.GetPride, m_Dispatched);
        }
        finally
        {
            // Ownership is reset even if an assert fails, so other tests see it as not owned.
            AppStore.SetOwnedForTest("FullVersion", false);
        }
    }
}
