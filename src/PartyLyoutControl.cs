/*
 * Builds the party stage-design screen: a row of category buttons, a scrolling list of item
 * buttons for the chosen category, and the scene objects those items place under m_SceneRoot.
 * Start calls Init, which resets every category to item 1 and creates the category buttons,
 * auto-selecting the background category. Picking a category runs UpdateItemList, which slides out
 * and clears the old list before LoadItems fills the new one. Picking an item swaps the matching
 * scene object through SetScene and Replace and records the index in m_PartyDict. Step signals
 * toggle the design UI, and the PlayDance step darkens the environment's materials.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TabTale;

public class PartyLyoutControl : GameView
{
    [Inject]
    public GameMainController m_MainControl { get; set; }

    [Inject]
    public PartyStepControlSignal partyStepSignal { get; set; }

    [SerializeField]
    private CCScrollControl m_ScrollCategory;

    [SerializeField]
    private CCScrollControl m_ScrollItem;

    [SerializeField]
    private Transform m_SceneRoot;

    [SerializeField]
    private GameObject m_SceneBackground;

    [SerializeField]
    private GameObject m_SceneDecorate;

    [SerializeField]
    private GameObject m_SceneStage;

    [SerializeField]
    private GameObject m_Scene_light;

    public GameObject m_Scene_music;

    private PartyCategoryButton m_SelectedCategoryButton;

    private PartyItemButton m_SelectedItemButton;

    /// <summary>
    /// Maps each category to its chosen item index, counted from 1. LoadItems uses it to preselect
    /// the matching button, and SetScene updates it.
    /// </summary>
    private Dictionary<PartyCategory, int> m_PartyDict;

    /// <summary>
    /// Read from the game record on every access, so it turns false as soon as OnItemClick marks
    /// the guide finished.
    /// </summary>
    private bool needGuide { get { return m_MainControl.gameRecord.GetGuideEnable("first_guide_desginStage"); } }

    [SerializeField]
    private GameObject environmentParent;
    [SerializeField]
    private GameObject homeButton;
    [SerializeField]
    private GameObject nextStepButton;
    [SerializeField]
    private GameObject designStageMainUIPanel;

    public Dictionary<PartyCategory, int> PartyDict { get { return m_PartyDict; } }

    /// <summary>
    /// Set by the first item click so the next-step button pops in once; PartyStepCommand checks it
    /// before restarting the pulse.
    /// </summary>
    private bool haveShowNextButton;

    protected override void AddListeners()
    {
        partyStepSignal.AddListener(PartyStepCommand);
        base.AddListeners();
    }

    protected override void RemoveListeners()
    {
        partyStepSignal.RemoveListener(PartyStepCommand);
        base.RemoveListeners();
    }

    protected override void Start()
    {
        base.Start();
        Init();
    }

    public void Init()
    {
        // InitScene must come first. The auto-click on Bg starts UpdateItemList, whose first run
        // reaches LoadItems before its first yield, and LoadItems reads m_PartyDict[category],
        // which throws KeyNotFoundException on an unfilled dictionary.
        InitScene();
        InitCategories();
        if (CCSound.GetSoundEnable()
            && m_Scene_music != null)
        {
            m_Scene_music.GetComponent<AudioSource>().Play();
        }

        haveShowNextButton = false;
        // Hidden by scale zero rather than deactivation, so the first item click can grow it in
        // with a tween.
        nextStepButton.transform.localScale = Vector3.zero;
    }

    void InitScene()
    {
        // A fresh dictionary on each Init returns every category to item 1; the scene objects
        // already in place are not changed here.
        m_PartyDict = new Dictionary<PartyCategory, int>();
        m_PartyDict.Add(PartyCategory.Floor, 1);
        m_PartyDict.Add(PartyCategory.Bg, 1);
        m_PartyDict.Add(PartyCategory.Audio, 1);
        m_PartyDict.Add(PartyCategory.Light, 1);
        m_PartyDict.Add(PartyCategory.Music, 1);
    }

    void InitCategories()
    {
        // This order sets the order of the buttons in the category scroll.
        List<PartyCategory> showList = new List<PartyCategory>
        {
            PartyCategory.Bg,
            PartyCategory.Floor,
            PartyCategory.Audio,
            PartyCategory.Light,
            PartyCategory.Music
        };

        foreach (var c in showList)
        {
            // Bg is clicked automatically inside this loop. At that point the item list is still
            // empty, so its list loads without the slide-out.
            var b = PartyCategoryButton.Create(c, m_ScrollCategory.GridGroup.transform);
            b.onCategoryClick = OnCategoryClick;
            b.flurryKey = GameSceneID.Party.GetFlurrySceneName() + "_" + c.ToString();

            // 初始化后，自动触发“背景”标签
            if (b.category == PartyCategory.Bg)
            {
                OnAutoCategoryClick(b);
            }
        }
        // Runs after all buttons exist, so the scroll content is sized to the full set.
        m_ScrollCategory.InitSize();
    }

    System.Collections.IEnumerator UpdateItemList(PartyCategory category)
    {
        // Touch stays off until the new list is built, so clicks during the slide cannot start an
        // overlapping reload.
        m_MainControl.SetTouchEnable(false);

        m_ScrollItem.ScrollRect.enabled = false;

        // On the first load the item list is still empty, so the slide-out and clear are skipped.
        if (m_ScrollItem.GridGroup.transform.childCount > 0)
        {
            // 动画需要一些时间，完成之后再显示新列表
            CCAction.MoveLocalY(m_ScrollItem.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            // The wait matches the 0.3 s slide tween, so Clear removes the buttons only after they
            // have moved to local y -768.
            yield return new WaitForSeconds(0.3f);

            m_ScrollItem.Clear();

            // 在当前frame删除列表，下一个frame填充新列表内容
            yield return new WaitForEndOfFrame();
        }
        LoadItems(category);

        // One more frame lets the new buttons lay out before scrolling is turned back on.
        yield return new WaitForEndOfFrame();

        m_ScrollItem.ScrollRect.enabled = true;

        m_MainControl.SetTouchEnable(true);
        if (needGuide)
        {
            yield return new WaitForSeconds(0.5f);
            // Child index 2 is the third item button; GetChild throws if the list holds fewer than
            // three.
            GameMainController.Guide.transform.SetParent(m_ScrollItem.GridGroup.transform.GetChild(2));
            GameMainController.Guide.ShowHandClick(m_ScrollItem.GridGroup.transform.GetChild(2).position);
        }
    }

    void LoadItems(PartyCategory category)
    {
        // Cleared so that SceneItemData holds only the free buttons of the list being built.
        SceneItemData.Instance.Clear();
        m_ScrollItem.GridGroup.SetInfo(category.GetGridInfo());

        int len = category.GetCount();
        // Indexes run from 1 to GetCount(), matching the values stored in m_PartyDict.
        for (int i = 1; i <= len; i++)
        {
            var index = i;
            var b = PartyItemButton.Create(category, index, m_ScrollItem.GridGroup.transform);
            b.onItemClick = OnItemClick;

            var name = category.GetRVKey(index);
            b.name = name;
            b.flurryKey = name;

            // Items 1 and 3 of every category are free and registered in SceneItemData; any other
            // index goes through SetLockState with its key instead. With five items, indexes 2, 4
            // and 5 take the SetLockState path.
            var isRV = ((index != 1) && (index != 3));
            if (isRV)
            {
                b.SetLockState(false, name);
            }
            else
            {
                SceneItemData.Instance.AddObject(b.gameObject, ButtonDropStarType.Free);
            }

            // Selects the button that matches the stored choice, so switching back to a category
            // shows the item picked before.
            if (index == m_PartyDict[category])
            {
                b.Selected = true;
                m_SelectedItemButton = b;
            }
        }
        m_ScrollItem.InitSize();
        m_ScrollItem.SetGridEnable(true);
    }

    void OnCategoryClick(PartyCategoryButton button)
    {
        // Clicking the selected category again does nothing, so the list is not reloaded.
        if (button == m_SelectedCategoryButton)
            return;

        // The analytics label is the only difference from OnAutoCategoryClick; both select and
        // reload the same way.
        CCFlurry.Count("RV_Category_Open", "Manually", button.flurryKey);

        if (needGuide)
            GameMainController.Guide.HideHandClick();

        if (m_SelectedCategoryButton != null)
            m_SelectedCategoryButton.Selected = false;

        m_SelectedCategoryButton = button;
        m_SelectedCategoryButton.Selected = true;

        if (OnSelectCategory != null)
        {
            OnSelectCategory(button);
        }
        StartCoroutine(UpdateItemList(m_SelectedCategoryButton.category));
    }

    void OnAutoCategoryClick(PartyCategoryButton button)
    {
        if (button == m_SelectedCategoryButton)
            return;

        CCFlurry.Count("RV_Category_Open", "Automatically", button.flurryKey);

        if (needGuide)
            GameMainController.Guide.HideHandClick();

        if (m_SelectedCategoryButton != null)
            m_SelectedCategoryButton.Selected = false;

        m_SelectedCategoryButton = button;
        m_SelectedCategoryButton.Selected = true;

        if (OnSelectCategory != null)
        {
            OnSelectCategory(button);
        }
        StartCoroutine(UpdateItemList(m_SelectedCategoryButton.category));
    }

    /// <summary>
    /// Optional hook called with the newly selected category button before its list reloads.
    /// </summary>
    public Action<PartyCategoryButton> OnSelectCategory;

    /// <summary>
    /// Starts as a no-op, so OnItemClick can call it without a null check.
    /// </summary>
    public Action<PartyItemButton> onItemClick = (t => { return; });


    void OnItemClick(PartyItemButton button)
    {
        // The first item click, even on the item already selected, grows the next-step button in
        // with an elastic ease, then pulses it between scale 1 and 1.1.
        if (!haveShowNextButton)
        {
            haveShowNextButton = true;
            LeanTween.scale(nextStepButton, Vector3.one, 0.3f)
                    .setEase(LeanTweenType.easeOutElastic)
                    .onComplete = () => { LeanTween.scale(nextStepButton, Vector3.one * 1.1f, 1f).setLoopPingPong().setDelay(0.1f); };
        }

        // Clicking the current item stops here, after the next-step reveal but before analytics
        // and the scene change.
        if (m_SelectedItemButton == button)
            return;

        if (SceneItemData.Instance.GetDropType(button.gameObject) == ButtonDropStarType.Free)
        {
            CCFlurry.Count("RV_Category_Free_Item_Clicked", "clicked", button.flurryKey);
        }

        // Picking a different item completes the stage-design guide. It is marked finished in the
        // record and the shared guide object is destroyed, so needGuide is false afterwards.
        if (needGuide)
        {
            GameMainController.Guide.HideHandClick();
            m_MainControl.gameRecord.SetGuideFinished("first_guide_desginStage");
            Destroy(GameMainController.Guide.gameObject);
        }
        if (m_SelectedItemButton != null)
            m_SelectedItemButton.Selected = false;

        m_SelectedItemButton = button;
        m_SelectedItemButton.Selected = true;

        // 根据类别和序号，显示对应场景物件
        SetScene(button.m_Category, button.m_index);

        onItemClick(button);

        // Same split as LoadItems: indexes other than 1 and 3 set the flag, and choosing a free
        // item later does not clear it.
        if (button.m_index != 1
            && button.m_index != 3)
        {
            PartyData.Instance.UseRvInDance = true;
        }
    }

    // 根据类别和序号，显示对应场景物件
    void SetScene(PartyCategory category, int index)
    {
        // The same path is used to load the prefab and to name the new object.
        string path = category.GetItemScenePrefabsName(index);
        switch (category)
        {
            case PartyCategory.Bg:
                Replace(ref m_SceneBackground, path);
                break;
            case PartyCategory.Audio:
                Replace(ref m_SceneDecorate, path);
                break;
            case PartyCategory.Floor:
                Replace(ref m_SceneStage, path);
                break;
            case PartyCategory.Light:
                Replace(ref m_Scene_light, path);
                break;
            case PartyCategory.Music:
                // Replace creates a new music object, so its AudioSource is started again when
                // sound is on.
                Replace(ref m_Scene_music, path);
                if (CCSound.GetSoundEnable())
                {
                    m_Scene_music.GetComponent<AudioSource>().Play();
                }
                break;
        }
        // All five categories are added in InitScene, so each choice made here is recorded.
        if (m_PartyDict.ContainsKey(category))
        {
            m_PartyDict[category] = index;
        }
    }

    /// <summary>
    /// obj is passed by ref, so the field itself points to the new instance. Destroy takes effect
    /// at the end of the frame, so the old and new objects briefly exist together.
    /// </summary>
    void Replace(ref GameObject obj, string path)
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }
        obj = CCLoad.LoadGameObject(path, m_SceneRoot, true);
        obj.name = path;
    }

    void PartyStepCommand(DanceStep step)
    {
        // Any step other than DesignStage hides the home button, the next-step container and the
        // design panel.
        var isDesignStep = step == DanceStep.DesignStage;
        homeButton.SetActive(isDesignStep);
        nextStepButton.transform.parent.gameObject.SetActive(isDesignStep);
        designStageMainUIPanel.SetActive(isDesignStep);

        // Returning to the design step cancels any tween on the button and restarts the pulse from
        // scale 1.
        if (isDesignStep && haveShowNextButton)
        {
            LeanTween.cancel(nextStepButton);
            nextStepButton.transform.localScale = Vector3.one;
            LeanTween.scale(nextStepButton, Vector3.one * 1.1f, 1f).setLoopPingPong();
        }

        if (step == DanceStep.PlayDance)
        {
            SetColorGray();
        }
    }

    private void SetColorGray()
    {
        if (environmentParent == null)
        {
            return;
        }
        // GetComponentsInChildren without includeInactive skips inactive objects. If the light
        // lies under environmentParent, its renderers are left undarkened.
        m_Scene_light.SetActive(false);
        var items = environmentParent.GetComponentsInChildren<Renderer>();
        foreach (var item in items)
        {
            // Renderer.materials returns per-renderer instances, so shared material assets are
            // untouched; the edited array is written back below.
            var mats = item.materials;
            foreach (var mat in mats)
            {
                if (!mat.HasProperty("_Color"))
                {
                    continue;
                }
                var color = mat.GetColor("_Color");
                // RGB is scaled to 70% and alpha forced to 1, so (1, 0.5, 0.2, 0.8) becomes (0.7,
                // 0.35, 0.14, 1). Each call multiplies again, so two calls leave 49%.
                var darkerColor = color * 0.7f;
                darkerColor.a = 1f;
                mat.SetColor("_Color", darkerColor);
            }
            item.materials = mats;
        }
        m_Scene_light.SetActive(true);
    }
}
