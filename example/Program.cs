/*
 * Runs the game's scripts outside the editor and prints what they do. Main loads the "Party" level
 * and builds the main controller, then calls each job in a fixed order. Every job builds its
 * objects through Scenes, moves time on with Scenes.Run, presses buttons with Scenes.Tap and
 * reports through Print. Nothing is unloaded between jobs, so built objects and singletons such as
 * GameData.Instance and PartyData.Instance carry their state into later jobs. The gift and design
 * stage jobs rely on the main controller that Main builds first.
 */
using System;
using System.Linq;
using TabTale.Zenmenia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game's scripts as Unity would and prints what each job did.
/// </summary>
public static class Program
{
    /// <summary>
    /// Kept from Main so that later jobs can reach the common mask under it and its game record.
    /// </summary>
    private static GameMainController s_Main;

    public static void Main()
    {
        Host.LoadLevel("Party");
        s_Main = Scenes.BuildMain();
        GameDataJob();
        DailyLockJob();
        TalkJob();
        GiftJob();
        VenueMaskJob();
        FlowerCameraJob();
        DesignStageJob();
        ScorePopupJob();
    }

    /// <summary>
    /// The value goes through composite formatting, so a null, such as an unset nullable step,
    /// prints as nothing after the colon.
    /// </summary>
    private static void Print(string what, object value)
    {
        Console.WriteLine("  {0}: {1}", what, value);
    }

    private static void GameDataJob()
    {
        Console.WriteLine("== game data ==");
        var data = GameData.Instance;
        var top = new CCDressItemData { category = DressCategory.Top, itemIndex = 1 };
        Print("top_001 colour slot 2 sprite", data.ChangeColorBtnSpriteName(top, 2));
        Print("top_001 colour slot 2 type", data.GetDressColorType(top, 2));
        Print("Feed_004 count", data.GetItemCount("Feed_004"));
        data.AddItemCount("Feed_004", 1);
        Print("Feed_004 count after AddItemCount(+1), saved", data.GetItemCount("Feed_004"));
        Print("Singroom star cost", data.GetSceneStar(GameSceneID.Singroom));
        Print("Bella's head facelift", string.Join(", ", data.GameDesignFaceliftInfos(GameCharacterTypes.Bella)[RoleMegaTypes.Head]));
        Print("Ada's default dresses", string.Join(", ", data.GameDesignDressInfos(GameCharacterTypes.Ada)));
        // C# evaluates the label before the call, so it shows curRole as it stood before
        // CurRoleName(false) ran.
        Print("another preset than " + data.curRole, data.CurRoleName(false));
        Print("character name", data.CharacterName);
        // Casting an int to an enum compiles and runs without a range check, so any number can be
        // stored; reading it back through an int cast prints the number rather than a member name.
        data.curMsg = (PhoneMsgType)150;
        data.curMsg = (PhoneMsgType)120;
        Print("phone message after 150, then 120", (int)data.curMsg);
        data.curMsg = (PhoneMsgType)50;
        Print("phone message after 50 (taken by useCurMsg)", (int)data.useCurMsg);
        data.AddRateusSceneList(GameSceneID.MakeUp);
        data.AddRateusSceneList(GameSceneID.Spa);
        Print("rate us after MakeUp, Spa", data.FinishRateusShowedLimit());
        data.AddRateusSceneList(GameSceneID.HairSalon);
        Print("rate us after HairSalon too", data.FinishRateusShowedLimit());
        foreach (var id in new[] { GameItemID.Feed_004, GameItemID.Homeplay_Phone })
        {
            var ani = data.GetButtonAniData(id);
            Print(id + " button: item, animation", ani.itemName + ", " + ani.charactor_data.animName);
        }
        Print("current scene (from the loaded level)", data.CurSceneID);
        data.SetCurSceneID(GameSceneID.Spa);
        Print("after SetCurSceneID(Spa): current, last", data.CurSceneID + ", " + data.lastSceneId);
    }

    private static void DailyLockJob()
    {
        Console.WriteLine("== daily scene lock (read back from the record) ==");
        var lockData = DailySceneLockData.Instance;
        Print("ready", lockData.IsReady());
        Print("popup enabled", lockData.GetPopEnable());
        Print("time span", lockData.GetTimeSpan());
        // Each change is followed by the readings it may affect: the popup flag after
        // SetPopShowed, and readiness and the time span after SaveTime.
        lockData.SetPopShowed();
        Print("popup enabled after SetPopShowed", lockData.GetPopEnable());
        lockData.SaveTime();
        Print("ready after SaveTime", lockData.IsReady());
        Print("time span after SaveTime", lockData.GetTimeSpan());
    }

    private static void TalkJob()
    {
        Console.WriteLine("== talk bubble ==");
        // The talker gets a one-second show time, and one frame is run so that its Start has
        // happened before the first reading.
        var talk = Scenes.BuildTalk(1f);
        Scenes.Run(Scenes.FrameTime);
        var bubble = talk.transform.GetChild(0);
        Print("after Start: talker, bubble", talk.transform.localPosition + " " + bubble.localScale);
        // Show advances only as frames run; the steps below print at 0.3, 0.5, 1.5, 1.7 and 2.0 s
        // after it starts, on both sides of the one-second show time.
        talk.StartCoroutine(talk.Show());
        float[] steps = { 0.3f, 0.2f, 1.0f, 0.2f, 0.3f };
        float time = 0;
        foreach (float step in steps)
        {
            Scenes.Run(step);
            time += step;
            Print(string.Format("{0:F1} s: talker, bubble", time), talk.transform.localPosition + " " + bubble.localScale);
        }
    }

    private static void GiftJob()
    {
        Console.WriteLine("== gift button ==");
        // Times in the labels count from this build: 0.5 s is 30 frames, 0.2 s is 12 and each 1.0
        // s is 60, so the prints fall at 0.5, 0.7, 1.7 and 2.7 s.
        var gift = Scenes.BuildGift();
        Print("enabled", gift.transform.localScale);
        Scenes.Run(0.5f);
        Print("0.5 s", gift.transform.localScale);
        Scenes.Run(0.2f);
        Print("0.7 s", gift.transform.localScale);
        Scenes.Run(1.0f);
        Print("1.7 s (pulse)", gift.transform.localScale);
        Scenes.Run(1.0f);
        Print("2.7 s (pulse)", gift.transform.localScale);
        // Times now count from this tap: 0.95 s is 57 frames and 0.1 s is six more, so the
        // particles are checked just before one second and isClicked just after.
        Scenes.Tap(gift);
        // CommonMask is the Image child that BuildMain made, which is why Main builds the
        // controller before any job runs.
        var mask = s_Main.transform.Find("CommonMask").GetComponent<Image>();
        Print("tapped: common mask alpha", mask.color.a);
        Scenes.Run(0.95f);
        Print("0.95 s: particles playing", string.Join(", ", gift.GetComponentsInChildren<ParticleSystem>().Select(p => p.isPlaying)));
        Scenes.Run(0.1f);
        Print("1.05 s: isClicked", gift.isClicked);
        Scenes.Tap(gift);
        Scenes.Run(1f);
        Print("tapped again, 2.05 s: parent active", gift.transform.parent.gameObject.activeSelf);
    }

    private static void VenueMaskJob()
    {
        Console.WriteLine("== venue mask ==");
        var mask = Scenes.BuildVenueMask();
        // Lists the mask's own render queue, then those of every renderer under the target
        // including inactive ones, which brings in the hidden curtain; reading material gives each
        // renderer its own copy.
        Func<string> queues = () => string.Join(", ", new[] { mask.GetComponent<Renderer>() }.Concat(mask.target.GetComponentsInChildren<Renderer>(true)).Select(r => r.material.renderQueue));
        Scenes.Run(Scenes.FrameTime);
        Print("started: render queues (mask, stage, hidden curtain)", queues());
        // One frame plus this 29-frame step puts the reading at exactly 0.5 s after the build; the
        // 0.55 s step then adds 33 frames, for 1.05 s.
        Scenes.Run(0.5f - Scenes.FrameTime);
        Print("0.5 s: mask, effect", mask.transform.localPosition + " " + mask.effect.transform.localPosition);
        Scenes.Run(0.55f);
        Print("1.05 s: mask, effect", mask.transform.localPosition + " " + mask.effect.transform.localPosition);
        Print("render queues", queues());
        Print("mask active", mask.gameObject.activeSelf);
    }

    private static void FlowerCameraJob()
    {
        Console.WriteLine("== flower camera ==");
        var flower = Scenes.BuildFlowerCamera();
        Scenes.Run(Scenes.FrameTime);
        Print("Length", flower.Length);
        var camera = Camera.main.transform;
        // One step of the clip a frame, 30 steps a clip second: at 60 frames a second the 2 s clip takes 1 s.
        flower.PlayAnimation();
        Scenes.Run(0.5f);
        Print("PlayAnimation, 0.5 s: camera, angles", camera.localPosition + " " + camera.eulerAngles);
        // Time.timeScale is global, so it is set back to 1 before the later steps and the jobs
        // after this one.
        Time.timeScale = 0;
        Scenes.Run(0.5f);
        Print("timeScale 0, 0.5 s more: camera", camera.localPosition);
        Time.timeScale = 1;
        Scenes.Run(0.5f);
        Print("timeScale 1, 0.5 s more: camera, angles", camera.localPosition + " " + camera.eulerAngles);
        flower.PlayAnimation();
        Scenes.Run(0.5f);
        flower.Stop();
        Scenes.Run(0.5f);
        Print("PlayAnimation, Stop at 0.5 s, 0.5 s more: camera", camera.localPosition);
        // flower_path lasts 2 s and flower_rise 3 s, so each pair of prints reads the camera once
        // inside the clip and once just past its end.
        flower.StartCoroutine(flower.Play("flower_path"));
        Scenes.Run(1f);
        Print("Play(flower_path), 1 s: camera", camera.localPosition);
        Scenes.Run(1.1f);
        Print("2.1 s: camera", camera.localPosition);
        flower.StartCoroutine(flower.Play("flower_rise"));
        Scenes.Run(2.5f);
        Print("Play(flower_rise), the 3 s clip, 2.5 s: camera", camera.localPosition);
        Scenes.Run(0.6f);
        Print("3.1 s: camera", camera.localPosition);
    }

    private static void DesignStageJob()
    {
        Console.WriteLine("== design stage ==");
        var stage = Scenes.BuildDesignStage();
        // items walks the item children by 1-based index, as DesignStage.Item expects, and
        // describes each one through ItemState.
        Func<string> scene = () => string.Join(", ", Enumerable.Range(0, stage.SceneRoot.childCount).Select(i => stage.SceneRoot.GetChild(i).name));
        Func<string> items = () => string.Join(", ", Enumerable.Range(1, stage.Items.GridGroup.transform.childCount).Select(i => ItemState(stage.Item(i))));
        Scenes.Run(Scenes.FrameTime);
        // Category uses each enum value as a child index, so this line needs one tab per value, in
        // enum order.
        Print("categories", string.Join(", ", Enum.GetValues(typeof(PartyCategory)).Cast<PartyCategory>().Select(c => c + (stage.Category(c).Selected ? " (selected)" : ""))));
        Print("items", items());
        Scenes.Run(0.6f);
        var guide = GameMainController.Guide;
        Print("guide hand shows", guide.gameObject.activeSelf ? "on " + guide.transform.parent.name : "no");
        Print("next button scale", stage.NextButton.transform.localScale);
        Scenes.Tap(stage.Item(2));
        Scenes.Run(0.5f);
        Print("tapped item 2: items", items());
        Print("UseRvInDance", PartyData.Instance.UseRvInDance);
        Print("guide enabled in the record", s_Main.gameRecord.GetGuideEnable("first_guide_desginStage"));
        Print("next button scale", stage.NextButton.transform.localScale);
        Scenes.Tap(stage.Item(2));
        Scenes.Tap(stage.Item(1));
        Scenes.Run(Scenes.FrameTime);
        Print("tapped item 2 again, then item 1: items", items());
        Scenes.Tap(stage.Category(PartyCategory.Music));
        Scenes.Run(0.5f);
        Print("opened Music: items", items());
        Scenes.Tap(stage.Item(3));
        Scenes.Run(Scenes.FrameTime);
        Print("picked music 3: PartyDict", string.Join(", ", stage.Control.PartyDict.Select(kv => kv.Key + "=" + kv.Value)));
        Print("scene objects", scene());
        // Steps are dispatched on the control's signal directly, not through buttons; each is
        // followed by the visibility of the home button, the next panel and the design UI, and by
        // the environment colour.
        var signal = stage.Control.partyStepSignal;
        signal.Dispatch(DanceStep.DesignStage);
        Print("DesignStage: home, next panel, design UI", stage.HomeButton.activeSelf + ", " + stage.NextButton.transform.parent.gameObject.activeSelf + ", " + stage.MainPanel.activeSelf);
        Print("environment colour", stage.Environment.material.GetColor("_Color"));
        signal.Dispatch(DanceStep.PlayDance);
        Print("PlayDance: home, next panel, design UI", stage.HomeButton.activeSelf + ", " + stage.NextButton.transform.parent.gameObject.activeSelf + ", " + stage.MainPanel.activeSelf);
        Print("environment colour", stage.Environment.material.GetColor("_Color"));
    }

    /// <summary>
    /// Joins the index, " free" for a Free drop type, " locked by" and rvKey when it is not null,
    /// and " (selected)": index 3, not free, no key and selected gives "3 (selected)".
    /// </summary>
    private static string ItemState(PartyItemButton item)
    {
        bool free = SceneItemData.Instance.GetDropType(item.gameObject) == ButtonDropStarType.Free;
        return item.m_index + (free ? " free" : "") + (item.rvKey != null ? " locked by " + item.rvKey : "") + (item.Selected ? " (selected)" : "");
    }

    private static void ScorePopupJob()
    {
        Console.WriteLine("== score popup ==");
        // These values must be in place before BuildScorePopup below.
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Decoration, 70);
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Music, 85);
        PartyData.Instance.SetCategoryScore(PartyScoreCategory.Lighting, 30);
        PartyData.Instance.TrophiesNum = 2;
        PartyData.Instance.CurShowAddFunsNum = 1500;
        var popup = Scenes.BuildScorePopup();
        DanceStep? dispatched = null;
        Scenes.Run(Scenes.FrameTime);
        // The listener is added after the first frame, so it records only steps dispatched from
        // then on.
        popup.partyStepSignal.AddListener(step => dispatched = step);
        Scenes.Run(0.5f);
        Print("0.5 s: popup scale", popup.transform.localScale);
        Scenes.Run(4.5f);
        Print("5 s: fans", popup.transform.Find("AddFans").GetComponent<Text>().text);
        Scenes.Run(5f);
        foreach (var item in popup.GetComponentsInChildren<PartyScoreItem>())
            Print("10 s: " + item.name, item.transform.Find("Fill").GetComponent<Image>().fillAmount.ToString("F2") + " \"" + item.transform.Find("Score").GetComponent<Text>().text + "\"");
        Print("fans", popup.transform.Find("AddFans").GetComponent<Text>().text);
        for (int i = 1; i <= 3; i++)
            Print("trophy " + i, popup.transform.Find("Trophy" + i).localScale);
        Print("guide hand shows", GameMainController.Guide.gameObject.activeSelf);
        Scenes.Tap(popup.transform.Find("CloseButton").GetComponent<CCButton>());
        Scenes.Run(Scenes.FrameTime);
        Print("closed: dispatched", dispatched);
        // UnityEngine.Object's == counts a destroyed object as null, so this is true once the
        // popup has been destroyed.
        Print("popup gone", popup == null);
        Print("guide hand shows", GameMainController.Guide.gameObject.activeSelf);
    }
}
