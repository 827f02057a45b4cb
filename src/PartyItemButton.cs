using System;
using UnityEngine;

/// <summary>
/// An item of the design stage's list: one scene object of a category, free or locked behind a
/// rewarded video.
/// </summary>
public class PartyItemButton : CCButton
{
    public PartyCategory m_Category;

    public int m_index;

    public Action<PartyItemButton> onItemClick;

    private GameObject m_SelectedMark;

    private GameObject m_LockMark;

    /// <summary>The rewarded-video key that unlocks a locked item.</summary>
    public string rvKey { get; private set; }

    public bool Selected
    {
        get { return m_SelectedMark.activeSelf; }
        set { m_SelectedMark.SetActive(value); }
    }

    public static PartyItemButton Create(PartyCategory category, int index, Transform parent)
    {
        var button = CreateButton<PartyItemButton>(index.ToString(), parent);
        button.m_Category = category;
        button.m_index = index;
        button.m_SelectedMark = CreateMark("Selected", button.transform);
        button.m_LockMark = CreateMark("Lock", button.transform);
        return button;
    }

    public void SetLockState(bool released, string rvKey)
    {
        this.rvKey = rvKey;
        m_LockMark.SetActive(!released);
    }

    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        if (onItemClick != null)
            onItemClick(this);
    }
}
