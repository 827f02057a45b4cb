/*
 * Checks the party design stage as a player moves through it: choosing a category, picking items,
 * seeing the scene objects change, and following the first-pick guide. Every test builds a fresh
 * stage in the constructor and drives it with Scenes.Run and Scenes.Tap. Results are read from the
 * stage's controls, the controller's PartyDict and the names of the scene root's children. Some
 * state lives outside the stage and carries across builds: the PartyData flags, the guide record
 * in Main.gameRecord and GameMainController.Guide. Later party steps are sent through
 * partyStepSignal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DesignStageTests : SceneTest
{
    /// <summary>
    /// The stage under test, built anew for each test.
    /// </summary>
    private readonly Scenes.DesignStage m_Stage;

    public DesignStageTests()
    {
        // Reset before the build so every test starts with the flag off. The rewarded-pick test
        // depends on seeing it go from false to true.
        PartyData.Instance.UseRvInDance = false;
        m_Stage = Scenes.BuildDesignStage();
        // One frame is enough for the stage to set up its first list.
        Scenes.Run(Scenes.FrameTime);
    }

    private string[] SceneObjects()
    {
        // Returns the direct children of the scene root by name and in hierarchy order, so a test
        // can check both which objects are loaded and where they sit.
        return Enumerable.Range(0, m_Stage.SceneRoot.childCount).Select(i => m_Stage.SceneRoot.GetChild(i).name).ToArray();
    }

    [Fact]
    public void StageLoadsPicksAndStepsThroughTheParty()
    {
        // The first list is there after one frame, without the slide-out.
        Assert.True(m_Stage.Category(PartyCategory.Bg).Selected);
        Assert.Equal(PartyCategory.Bg.GetCount(), m_Stage.Items.GridGroup.transform.childCount);
        Assert.Equal(0f, m_Stage.Items.GridGroup.transform.localPosition.y);
        Assert.True(m_Stage.Item(1).Selected);
        // The next button starts at scale zero and only grows once an item is tapped.
        Assert.Equal(Vector3.zero.x, m_Stage.NextButton.transform.localScale.x);
        Assert.True(m_Stage.Control.m_Scene_music.GetComponent<AudioSource>().isPlaying);

        // About 0.6 s in, the guide appears and is parented to item 3.
        Scenes.Run(0.6f);
        Assert.True(GameMainController.Guide.gameObject.activeSelf);
        Assert.Same(m_Stage.Item(3).transform, GameMainController.Guide.transform.parent);

        Scenes.Tap(m_Stage.Item(2));
        Scenes.Run(0.5f);
        Assert.True(m_Stage.Item(2).Selected);
        Assert.False(m_Stage.Item(1).Selected);
        // The pick is stored by item number, so tapping item 2 records 2 for Bg. Its prefab then
        // replaces the default "Background" object.
        Assert.Equal(2, m_Stage.Control.PartyDict[PartyCategory.Bg]);
        Assert.Contains("Party/Bg/bg_002", SceneObjects());
        Assert.DoesNotContain("Background", SceneObjects());
        Assert.InRange(m_Stage.NextButton.transform.localScale.x, 0.9f, 1.1f);

        Scenes.Tap(m_Stage.Category(PartyCategory.Music));
        Scenes.Run(0.5f);
        Assert.False(m_Stage.Category(PartyCategory.Bg).Selected);
        // The Music list has three items, and the grid's scroll offset is reset to zero.
        Assert.Equal(3, m_Stage.Items.GridGroup.transform.childCount);
        Assert.Equal(0f, m_Stage.Items.GridGroup.transform.localPosition.y);
        Scenes.Tap(m_Stage.Item(3));
        Scenes.Run(Scenes.FrameTime);
        Assert.Equal(3, m_Stage.Control.PartyDict[PartyCategory.Music]);
        Assert.True(m_Stage.Control.m_Scene_music.GetComponent<AudioSource>().isPlaying);
        // The three fixed objects come first and the two picks follow them.
        Assert.Equal(new[] { "Decorate", "Stage", "Light", "Party/Bg/bg_002", "Party/Music/music_003" }, SceneObjects());

        // Dispatching the step acts at once, with no frames run.
        m_Stage.Control.partyStepSignal.Dispatch(DanceStep.PlayDance);
        Assert.False(m_Stage.MainPanel.activeSelf);
        Assert.Equal(1f, m_Stage.Environment.material.GetColor("_Color").a);
    }

    [Fact]
    public void OnlyItemsOneAndThreeAreFreeAndANonFreePickSetsUseRvInDance()
    {
        // Checks the drop type of items 1 to 6.
        var free = Enumerable.Range(1, 6).Where(i => SceneItemData.Instance.GetDropType(m_Stage.Item(i).gameObject) == ButtonDropStarType.Free);
        Assert.Equal(new[] { 1, 3 }, free);
        Assert.Equal("party_bg_002", m_Stage.Item(2).rvKey);
        Assert.Null(m_Stage.Item(3).rvKey);

        // Taps are checked without running any frames, so the flag is set within the tap itself. A
        // free item leaves it false and item 4 sets it.
        Scenes.Tap(m_Stage.Item(3));
        Assert.False(PartyData.Instance.UseRvInDance);
        Scenes.Tap(m_Stage.Item(4));
        Assert.True(PartyData.Instance.UseRvInDance);
    }

    [Fact]
    public void TappingTheSelectedItemOnlyShowsTheNextButton()
    {
        // Item 1 is already selected. Tapping it shows the next button but changes neither the
        // pick nor the scene, and it leaves the guide record enabled.
        Scenes.Tap(m_Stage.Item(1));
        Scenes.Run(0.3f);
        Assert.InRange(m_Stage.NextButton.transform.localScale.x, 0.9f, 1.1f);
        Assert.Equal(1, m_Stage.Control.PartyDict[PartyCategory.Bg]);
        Assert.Contains("Background", SceneObjects());
        Assert.True(Main.gameRecord.GetGuideEnable("first_guide_desginStage"));
    }

    [Fact]
    public void TheFirstPickEndsTheGuideForGood()
    {
        Scenes.Run(0.6f);
        Scenes.Tap(m_Stage.Item(3));
        Scenes.Run(Scenes.FrameTime);
        // A real pick clears the guide record and hides the guide.
        Assert.False(Main.gameRecord.GetGuideEnable("first_guide_desginStage"));
        Assert.False(GameMainController.Guide.gameObject.activeSelf);

        // A second stage built against the same record never brings the guide back.
        Scenes.BuildDesignStage();
        Scenes.Run(0.6f);
        Assert.False(GameMainController.Guide.gameObject.activeSelf);
    }

    [Fact]
    public void StepsOtherThanDesignStageHideTheDesignUI()
    {
        // ShowStore hides the home button, the next button's parent, the main panel, and lowers
        // the environment alpha to 0.4.
        m_Stage.Control.partyStepSignal.Dispatch(DanceStep.ShowStore);
        Assert.False(m_Stage.HomeButton.activeSelf);
        Assert.False(m_Stage.NextButton.transform.parent.gameObject.activeSelf);
        Assert.False(m_Stage.MainPanel.activeSelf);
        Assert.Equal(0.4f, m_Stage.Environment.material.GetColor("_Color").a);

        // Returning to DesignStage shows the three again. The alpha is not checked here.
        m_Stage.Control.partyStepSignal.Dispatch(DanceStep.DesignStage);
        Assert.True(m_Stage.HomeButton.activeSelf);
        Assert.True(m_Stage.NextButton.transform.parent.gameObject.activeSelf);
        Assert.True(m_Stage.MainPanel.activeSelf);
    }

    [Fact]
    public void PlayDanceDarkensTheEnvironmentsOwnMaterialWithFullAlpha()
    {
        m_Stage.Control.partyStepSignal.Dispatch(DanceStep.PlayDance);
        Color color = m_Stage.Environment.material.GetColor("_Color");
        // The tint is read from the renderer's own material.
        Assert.Equal(0.7f, color.r, 4);
        Assert.Equal(0.35f, color.g, 4);
        Assert.Equal(0.14f, color.b, 4);
        Assert.Equal(1f, color.a);
        // The shared asset still holds alpha 0.4. Only the renderer's instance was changed, not
        // the asset.
        Assert.Equal(0.4f, Resources.Load<Material>("Materials/PartyEnvironment").GetColor("_Color").a);
        Assert.True(m_Stage.SceneRoot.Find("Light").gameObject.activeSelf);
    }

    [Fact]
    public void CategoryTapsAreIgnoredWhileTheListIsSwapped()
    {
        Scenes.Tap(m_Stage.Category(PartyCategory.Floor));
        // This second tap comes before the Floor list has finished swapping in, so it is ignored.
        Scenes.Tap(m_Stage.Category(PartyCategory.Light));
        Scenes.Run(0.5f);
        Assert.True(m_Stage.Category(PartyCategory.Floor).Selected);
        Assert.False(m_Stage.Category(PartyCategory.Light).Selected);
        // Item 1 belongs to Floor, which shows the list itself was never replaced.
        Assert.Equal(PartyCategory.Floor, m_Stage.Item(1).m_Category);
    }
}
