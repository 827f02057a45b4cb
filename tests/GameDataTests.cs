/*
 * Exercises the GameData singleton: its lookup tables, and the values it writes through to
 * Main.gameRecord (fans, name, item counts). It also covers scene tracking, temporary releases,
 * scene stars, the phone message slot, the rate-us limit and the daily scene lock. All tests share
 * one instance. Tests that change scene progress clear it before and after. The lock test builds
 * new instances so it can read state back from the record.
 */
using System;
using TabTale.Zenmenia;
using Xunit;

public class GameDataTests : SceneTest
{
    /// <summary>
    /// Reads Instance on every access, so a test always hits the current singleton.
    /// </summary>
    private static GameData Data { get { return GameData.Instance; } }

    [Fact]
    public void GameMainControllerStartsTheGameData()
    {
        var top = new CCDressItemData { category = DressCategory.Top, itemIndex = 1 };
        Assert.Equal("dressup_color_red", Data.ChangeColorBtnSpriteName(top, 2));
        Assert.Equal(CCColorType.Red, Data.GetDressColorType(top, 2));
        // Feed_004 starts at 1. The count test below builds on that number.
        Assert.Equal(1, Data.GetItemCount("Feed_004"));
        Assert.Equal(13, Data.GetSceneStar(GameSceneID.Spa));
        Assert.Equal(14, Data.GetItemStar(GameItemID.Clinic_Clip));
        Assert.Equal(GameProductID.AllItems, Data.GetItemPruductID(GameItemID.Feed_001));
        Assert.Equal(new float[] { 100, 0, 0 }, Data.GameDesignFaceliftInfos(GameCharacterTypes.Bella)[RoleMegaTypes.Head]);
        Assert.Equal(UnityEngine.Color.red.r, Data.GameDesignSkinColorByColor(GameCharacterTypes.Bella).r);
        Assert.Equal("Skin/head_002", Data.GameDesignSkinColorByTexture(GameCharacterTypes.Kelly)[RoleMegaTypes.Head]);
        Assert.Equal("eyebrow_", Data.MegaMapping(RoleMegaTypes.Eyebrow));
        Assert.True(Data.IsDefaultDress(Data.GameDesignDressInfos(GameCharacterTypes.Kelly)[0]));
        Assert.False(Data.IsDefaultDress("top_008"));
        // CurRoleName(false) gives a character other than the current one. It is always a defined
        // value and never None.
        string other = Data.CurRoleName(false);
        Assert.NotEqual(Data.curRole.ToString(), other);
        Assert.True(Enum.IsDefined(typeof(GameCharacterTypes), other) && other != "None");

        // The setter writes to the record at once.
        Data.CharacterFans = 1200;
        Assert.Equal(1200, Main.gameRecord.GetInt("character_fans"));
        Assert.Equal("Feed_004", Data.GetButtonAniData(GameItemID.Feed_004).itemName);
        Assert.Equal("touch", Data.GetButtonAniData(GameItemID.Homeplay_Phone).charactor_data.animName);
        // Clinic_Clip has no button animation entry, so the lookup returns null rather than
        // throwing.
        Assert.Null(Data.GetButtonAniData(GameItemID.Clinic_Clip));
        // Init can run again, and lookups still work after it.
        Data.Init();
        Assert.Equal("Feed_009", Data.GetButtonAniData(GameItemID.Feed_009).itemName);

        // No scene is set yet: the loaded level names it.
        Data.CurSceneID = GameSceneID.None;
        UnityEngine.Host.LoadLevel("Party");
        Assert.Equal(GameSceneID.Party, Data.CurSceneID);
        // Setting a new scene moves the previous one, Party, into lastSceneId.
        Data.SetCurSceneID(GameSceneID.Spa);
        Assert.Equal(GameSceneID.Spa, Data.CurSceneID);
        Assert.Equal(GameSceneID.Party, Data.lastSceneId);
        Data.SetCurSceneItemFinish(GameItemID.spa_soap);
        Assert.True(Data.GetCurSceneItemFinish(GameItemID.spa_soap));
        Assert.False(Data.GetCurSceneItemFinish(GameItemID.spa_towel));
    }

    [Fact]
    public void DailyLockIsReadBackAfterARestart()
    {
        var lockData = NewLock();
        Assert.True(lockData.IsReady());
        Assert.True(lockData.GetPopEnable());
        // SetPopShowed turns the popup off for this instance.
        lockData.SetPopShowed();
        Assert.False(lockData.GetPopEnable());

        // SaveTime starts a lock of just under 60 minutes.
        lockData.SaveTime();
        Assert.False(lockData.IsReady());
        Assert.InRange(lockData.GetTimeSpan().TotalMinutes, 59.9, 60);
        // After SaveTime the record holds false for Personal_LockTime_Showed, even though
        // SetPopShowed ran before it.
        Assert.False(Main.gameRecord.GetBool("Personal_LockTime_Showed"));

        var restarted = NewLock();
        Assert.False(restarted.IsReady());
        // The "G" format compares the saved time down to the second.
        Assert.Equal(lockData.GetTime().ToString("G"), restarted.GetTime().ToString("G"));
    }

    // A restarted game makes its instance anew from the record.
    private static DailySceneLockData NewLock()
    {
        // The true argument lets Activator use a non-public constructor, so the test does not go
        // through Instance.
        return (DailySceneLockData)Activator.CreateInstance(typeof(DailySceneLockData), true);
    }

    [Fact]
    public void ItemCountsAreSavedAsJsonAndNeverGoBelowZero()
    {
        // The default of 1 plus 2 gives 3. The record stores this as the string "Feed_004,3"
        // inside a JSON array, and InitItemCount reads it back.
        Data.AddItemCount("Feed_004", 2);
        Assert.Contains("\"Feed_004,3\"", Main.gameRecord.GetString("GameItem_Count"));
        Data.InitItemCount();
        Assert.Equal(3, Data.GetItemCount("Feed_004"));

        // 3 minus 10 clamps to 0 and does not go negative.
        Data.AddItemCount("Feed_004", -10);
        Assert.Equal(0, Data.GetItemCount("Feed_004"));
        // Names that are not in the count table are not added. Looking one up returns -1.
        Data.AddItemCount("Unknown", 5);
        Assert.Equal(-1, Data.GetItemCount("Unknown"));
    }

    [Fact]
    public void CountsFallBackToTheDefaultsWhenTheRecordHoldsNoArray()
    {
        // The record holds an object instead of an array. InitItemCount ignores it, uses the
        // default of 1 and writes an array back.
        Main.gameRecord.SetData("GameItem_Count", "{\"Feed_004\":5}");
        Data.InitItemCount();
        Assert.Equal(1, Data.GetItemCount("Feed_004"));
        Assert.StartsWith("[", Main.gameRecord.GetString("GameItem_Count"));
    }

    [Fact]
    public void TempReleaseCountsCountedItemsAndListsTheOthers()
    {
        // Feed_001 is a counted item, so the release shows up as a count of 1 and not on the
        // temporary list.
        Data.AddTempRelease(GameItemID.Feed_001);
        Assert.Equal(1, Data.GetItemCount("Feed_001"));
        Assert.False(Data.IsTempReleased(GameItemID.Feed_001));

        // Clinic_Clip has no count, so it goes on the temporary list. ClearRvRelease empties that
        // list.
        Data.AddTempRelease(GameItemID.Clinic_Clip);
        Assert.True(Data.IsTempReleased(GameItemID.Clinic_Clip));
        Data.ClearRvRelease();
        Assert.False(Data.IsTempReleased(GameItemID.Clinic_Clip));
    }

    [Fact]
    public void SceneStarClampsToTheLastCostAndFallsBackToTheNoneRow()
    {
        Data.ClearSceneProcessData();
        // Two completions of Singroom give 6 stars. Ten completions give 4 and stay there.
        Data.GetSceneProcessData(GameSceneID.Singroom).CompleteTime = 2;
        Assert.Equal(6, Data.GetSceneStar(GameSceneID.Singroom));
        Data.GetSceneProcessData(GameSceneID.Singroom).CompleteTime = 10;
        Assert.Equal(4, Data.GetSceneStar(GameSceneID.Singroom));

        // Party costs 35. As rewards, Spa gives 0 and Dress gives 50.
        Assert.Equal(35, Data.GetSceneStar(GameSceneID.Party));
        Assert.Equal(0, Data.GetSceneStar(GameSceneID.Spa, SceneStarState.Reward));
        Assert.Equal(50, Data.GetSceneStar(GameSceneID.Dress, SceneStarState.Reward));
        // Cleared again so the shared singleton does not carry progress into other tests.
        Data.ClearSceneProcessData();
    }

    [Fact]
    public void PhoneMessagesReplaceEachOtherOnlyInsideTheBand()
    {
        Assert.Equal(PhoneMsgType.None, Data.useCurMsg);
        // 120 replaces 150.
        Data.curMsg = (PhoneMsgType)150;
        Data.curMsg = (PhoneMsgType)120;
        Assert.Equal(120, (int)Data.curMsg);
        // 50 does not replace 120.
        Data.curMsg = (PhoneMsgType)50;
        Assert.Equal(120, (int)Data.curMsg);
        // 250 replaces 120, then 150 does not replace 250.
        Data.curMsg = (PhoneMsgType)250;
        Data.curMsg = (PhoneMsgType)150;
        Assert.Equal(250, (int)Data.curMsg);

        // Reading useCurMsg returns 250, and hasMsg is false afterwards.
        Assert.Equal(250, (int)Data.useCurMsg);
        Assert.False(Data.hasMsg);
    }

    [Fact]
    public void RateUsNeedsThreeQualifyingScenesAndThenStaysOff()
    {
        // The repeated MakeUp and the Party entry do not add up to a third qualifying scene.
        // HairSalon does.
        Data.AddRateusSceneList(GameSceneID.MakeUp);
        Data.AddRateusSceneList(GameSceneID.MakeUp);
        Data.AddRateusSceneList(GameSceneID.Party);
        Data.AddRateusSceneList(GameSceneID.Spa);
        Assert.False(Data.FinishRateusShowedLimit());
        Data.AddRateusSceneList(GameSceneID.HairSalon);
        Assert.True(Data.FinishRateusShowedLimit());

        // After the limit has been reached once, clearing and adding three qualifying scenes again
        // does not turn it back on.
        Data.ClearRateusLimitData();
        Data.AddRateusSceneList(GameSceneID.MakeUp);
        Data.AddRateusSceneList(GameSceneID.Spa);
        Data.AddRateusSceneList(GameSceneID.HairSalon);
        Assert.False(Data.FinishRateusShowedLimit());
    }

    [Fact]
    public void AnEmptyCharacterNameIsSavedAsMe()
    {
        Data.CharacterName = "Anna";
        // An empty name is stored as "Me" in both the property and the record.
        Data.CharacterName = "";
        Assert.Equal("Me", Data.CharacterName);
        Assert.Equal("Me", Main.gameRecord.GetString("character_name"));
    }

    [Fact]
    public void ColourLookupsTakeOneBasedSlotsAndGlassesHaveNoColours()
    {
        var bottom = new CCDressItemData { category = DressCategory.Bottom, itemIndex = 8 };
        // Slots are one-based, so slot 1 of bottom 8 has no colour. Slot 5 shows the naturals
        // sprite and has the Orange type.
        Assert.Equal("dressup_color_none", Data.ChangeColorBtnSpriteName(bottom, 1));
        Assert.Equal("dressup_color_naturals", Data.ChangeColorBtnSpriteName(bottom, 5));
        Assert.Equal(CCColorType.Orange, Data.GetDressColorType(bottom, 5));
        // The string overload takes the item's asset name.
        Assert.Equal("dressup_color_purple", Data.ChangeColorBtnSpriteName("bottom_008", 2));

        var glasses = new CCDressItemData { category = DressCategory.Glasses, itemIndex = 4 };
        // Glasses looked up through item data have no colours. The string overload for glass_004
        // slot 1 still gives red.
        Assert.Equal("dressup_color_none", Data.ChangeColorBtnSpriteName(glasses, 2));
        Assert.Equal("dressup_color_red", Data.ChangeColorBtnSpriteName("glass_004", 1));
    }
}
