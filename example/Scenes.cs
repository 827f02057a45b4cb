/*
 * Builds each scene's objects in code and drives them frame by frame. Every builder makes its root
 * through Root, which leaves it inactive and records it for Unload. The builder then adds children
 * and components and fills their private serialized fields by name through Host.SetField, and only
 * then activates the root, so the scripts wake with their fields already set. Run turns seconds
 * into whole frames of FrameTime and steps Host once per frame, and Tap calls a button's click
 * handler directly. The field names passed to SetField must match the scripts' fields exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's part, for the example and the tests: builds each scene's objects in code as its scene
/// file would, fills their serialized fields, registers prefabs, runs frames and taps buttons.
/// </summary>
public static class Scenes
{
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Every root that Root made, so that Unload can destroy them; children go with their roots.
    /// </summary>
    private static readonly List<GameObject> s_Roots = new List<GameObject>();

    public class DesignStage
    {
        public PartyLyoutControl Control;
        public CCScrollControl Categories;
        public CCScrollControl Items;
        public Transform SceneRoot;
        public Renderer Environment;
        public GameObject HomeButton;
        public GameObject NextButton;
        public GameObject MainPanel;

        /// <summary>
        /// Uses the category's numeric value as the child index, so the grid must hold one tab per
        /// value, in enum order from 0.
        /// </summary>
        public PartyCategoryButton Category(PartyCategory category)
        {
            return Categories.GridGroup.transform.GetChild((int)category).GetComponent<PartyCategoryButton>();
        }

        /// <summary>
        /// Item indices start at 1: Item(1) is the first child.
        /// </summary>
        public PartyItemButton Item(int index)
        {
            return Items.GridGroup.transform.GetChild(index - 1).GetComponent<PartyItemButton>();
        }
    }

    public static void Run(float seconds)
    {
        // Rounds to the nearest whole number of frames and steps each by exactly FrameTime, so
        // 0.55 s runs 33 frames, while anything under half a frame, or negative, runs none; the
        // time moved is always frames × FrameTime, not the exact seconds asked for.
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames; i++)
            Host.Step(FrameTime);
    }

    public static void Tap(CCButton button)
    {
        // Calls the handler with a fresh event, bypassing raycasts and any event system, so Tap
        // itself checks neither where the button is nor whether it is active or covered.
        button.OnPointerClick(new PointerEventData());
    }

    /// <summary>Destroys what was built, as unloading the scene does.</summary>
    public static void Unload()
    {
        foreach (var root in s_Roots)
            UnityEngine.Object.Destroy(root);
        s_Roots.Clear();
        // Destroy takes effect at the end of a frame in Unity, so a zero-length step lets it
        // complete without moving time on.
        Host.Step(0);
    }

    public static GameMainController BuildMain()
    {
        var root = Root("GameMain");
        var main = root.AddComponent<GameMainController>();
        // The mask is a child Image named CommonMask, which the gift job later finds by that name.
        Host.SetField(main, "m_CommonMask", Add<Image>(root, "CommonMask"));
        root.SetActive(true);
        return main;
    }

    public static CSTalkControl BuildTalk(float showTime)
    {
        var root = Root("Talker");
        root.transform.localPosition = new Vector3(-100, 0, 0);
        var talk = root.AddComponent<CSTalkControl>();
        Host.SetField(talk, "m_Talk", Child("Bubble", root));
        Host.SetField(talk, "m_ShowTime", showTime);
        root.SetActive(true);
        return talk;
    }

    public static MapGiftButton BuildGift()
    {
        var root = Root("GiftRoot");
        // The gift sits under GiftRoot, so its transform's parent is that root; the two particle
        // systems are its children.
        var gift = Child("Gift", root);
        Add<ParticleSystem>(gift, "Sparkle");
        Add<ParticleSystem>(gift, "Ribbons");
        var button = gift.AddComponent<MapGiftButton>();
        root.SetActive(true);
        return button;
    }

    public static VenueMaskMove BuildVenueMask()
    {
        var venue = Root("Venue");
        Add<MeshRenderer>(venue, "Stage").sharedMaterial = Resources.Load<Material>("Materials/Stage");
        var curtain = Child("Curtain", venue);
        curtain.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Materials/Curtain");
        // The curtain is deactivated before the venue is activated, so only lookups that include
        // inactive objects find its renderer; the venue is built before the mask, so mask.target
        // exists when the mask wakes.
        curtain.SetActive(false);
        venue.SetActive(true);

        var root = Root("VenueMask");
        root.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Materials/VenueMask");
        var mask = root.AddComponent<VenueMaskMove>();
        mask.startPos = new Vector3(0, -15, -90);
        mask.endPos = new Vector3(0, 9, -90);
        mask.effectStartPos = new Vector3(0, -5, 0);
        mask.effectEndPos = new Vector3(0, 5, 0);
        mask.target = venue;
        mask.effect = Child("MaskEffect", root);
        root.SetActive(true);
        return mask;
    }

    /// <summary>A two-second path of the camera point, clip "flower_path", looking at a flower.</summary>
    public static CameraFlowerControl BuildFlowerCamera()
    {
        var camera = Root("Main Camera");
        // Camera.main only finds an active, enabled camera tagged MainCamera, so the tag and the
        // activation are both needed.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.SetActive(true);

        var root = Root("FlowerPath");
        var point = Child("CameraPoint", root);
        var flower = Child("Flower", root);
        flower.transform.localPosition = new Vector3(0, 0, 10);
        var clip = new AnimationClip();
        clip.name = "flower_path";
        // The keys give straight lines in the stub's curve: x goes from -6 to 6 and y from 4 to 0
        // over 2 s, so at 1 s the point is at (0, 2); the path "CameraPoint" is relative to the
        // root that holds the Animation.
        clip.SetCurve("CameraPoint", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0, -6), new Keyframe(2, 6)));
        clip.SetCurve("CameraPoint", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, 4), new Keyframe(2, 0)));
        var animation = root.AddComponent<Animation>();
        animation.AddClip(clip, clip.name);
        // Setting clip makes flower_path the default for the parameterless Play; flower_rise, 3 s
        // long with y going from 0 to 9, is reached only by name.
        animation.clip = clip;
        var rise = new AnimationClip();
        rise.name = "flower_rise";
        rise.SetCurve("CameraPoint", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 9)));
        animation.AddClip(rise, rise.name);
        var control = root.AddComponent<CameraFlowerControl>();
        Host.SetField(control, "m_MoveTrans", point.transform);
        Host.SetField(control, "m_LookTrans", flower.transform);
        root.SetActive(true);
        return control;
    }

    /// <summary>The popup reads PartyData when it is built, so the party's result must be set first.</summary>
    public static PartyScoreControl BuildScorePopup()
    {
        var root = Root("PartyScorePopup");
        var popup = root.AddComponent<PartyScoreControl>();
        float delay = 0;
        foreach (PartyScoreCategory category in Enum.GetValues(typeof(PartyScoreCategory)))
        {
            var bar = Child("Bar_" + category, root);
            var item = bar.AddComponent<PartyScoreItem>();
            Host.SetField(item, "m_Category", category);
            Host.SetField(item, "m_Preogress", Add<Image>(bar, "Fill"));
            Host.SetField(item, "m_ScoreText", Add<Text>(bar, "Score"));
            // Each bar starts 0.2 s after the one before it, in enum order: 0, 0.2, 0.4 and so on.
            Host.SetField(item, "DelayTime", delay);
            delay += 0.2f;
        }
        var trophies = new GameObject[3];
        for (int i = 0; i < trophies.Length; i++)
            trophies[i] = Child("Trophy" + (i + 1), root);
        Host.SetField(popup, "m_Stars", trophies);
        Host.SetField(popup, "firework", Add<ParticleSystem>(root, "Firework"));
        var close = Add<CCButton>(root, "CloseButton");
        close.ButtonID = GameButtonID.Popup_Close;
        close.transform.localPosition = new Vector3(400, 300, 0);
        Host.SetField(popup, "closeButton", close.gameObject);
        Host.SetField(popup, "addFunsNum", Add<Text>(root, "AddFans"));
        root.SetActive(true);
        return popup;
    }

    public static DesignStage BuildDesignStage()
    {
        // The music items must carry an AudioSource; the other scene prefabs are blank placeholders.
        for (int i = 1; i <= PartyCategory.Music.GetCount(); i++)
        {
            string path = PartyCategory.Music.GetItemScenePrefabsName(i);
            var prefab = new GameObject(path);
            // The clip name carries the index in three digits, so item 3 loads
            // Sounds/party_music_003; Host.Register files the prefab under the item's prefab path.
            prefab.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/party_music_" + i.ToString("D3"));
            Host.Register(path, prefab);
        }

        var root = Root("PartyStage");
        var stage = new DesignStage();
        stage.Control = root.AddComponent<PartyLyoutControl>();
        stage.Categories = BuildScroll(root, "CategoryScroll", new GridInfo(new Vector2(160, 80), 5));
        stage.Items = BuildScroll(root, "ItemScroll", new GridInfo());
        Host.SetField(stage.Control, "m_ScrollCategory", stage.Categories);
        Host.SetField(stage.Control, "m_ScrollItem", stage.Items);

        var sceneRoot = Child("SceneRoot", root);
        stage.SceneRoot = sceneRoot.transform;
        Host.SetField(stage.Control, "m_SceneRoot", stage.SceneRoot);
        Host.SetField(stage.Control, "m_SceneBackground", Child("Background", sceneRoot));
        Host.SetField(stage.Control, "m_SceneDecorate", Child("Decorate", sceneRoot));
        Host.SetField(stage.Control, "m_SceneStage", Child("Stage", sceneRoot));
        Host.SetField(stage.Control, "m_Scene_light", Child("Light", sceneRoot));
        // m_Scene_music is public and is set directly rather than through SetField, and its source
        // starts with the first music clip.
        stage.Control.m_Scene_music = Child("Music", sceneRoot);
        stage.Control.m_Scene_music.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/party_music_001");

        var environment = Child("Environment", root);
        var material = Resources.Load<Material>("Materials/PartyEnvironment");
        // The colour is set on the loaded material before it becomes the shared material; a later
        // read of Environment.material gives that renderer its own copy, starting from this
        // colour.
        material.SetColor("_Color", new Color(1f, 0.5f, 0.2f, 0.4f));
        stage.Environment = environment.AddComponent<MeshRenderer>();
        stage.Environment.sharedMaterial = material;
        Host.SetField(stage.Control, "environmentParent", environment);

        stage.HomeButton = Child("HomeButton", root);
        // NextButton sits inside NextPanel, so its parent is the panel whose active state the
        // example reports.
        stage.NextButton = Child("NextButton", Child("NextPanel", root));
        stage.MainPanel = Child("DesignPanel", root);
        Host.SetField(stage.Control, "homeButton", stage.HomeButton);
        Host.SetField(stage.Control, "nextStepButton", stage.NextButton);
        Host.SetField(stage.Control, "designStageMainUIPanel", stage.MainPanel);
        root.SetActive(true);
        return stage;
    }

    private static CCScrollControl BuildScroll(GameObject parent, string name, GridInfo info)
    {
        var go = Child(name, parent);
        var scroll = go.AddComponent<CCScrollControl>();
        var grid = Add<CCGridGroup>(go, "Grid");
        Host.SetField(grid, "m_Info", info);
        Host.SetField(scroll, "m_GridGroup", grid);
        Host.SetField(scroll, "m_ScrollRect", go.AddComponent<ScrollRect>());
        return scroll;
    }

    // Built inactive, so that Awake runs once the fields are set and the root is activated.
    private static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        s_Roots.Add(go);
        return go;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale at their
        // defaults under the parent, instead of keeping its world placement.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }
}
