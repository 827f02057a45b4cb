/*
 * A category tab whose selection is just whether its "Selected" child mark is active, so Selected
 * needs a button made by Create, which names the button after the category and adds the mark. A
 * click runs the base handling first, then calls onCategoryClick with the button, if a handler is
 * set.
 */
using System;
using UnityEngine;

/// <summary>
/// A category tab of the design stage.
/// </summary>
public class PartyCategoryButton : CCButton
{
    public PartyCategory category;

    public Action<PartyCategoryButton> onCategoryClick;

    private GameObject m_SelectedMark;

    public bool Selected
    {
        get { return m_SelectedMark.activeSelf; }
        set { m_SelectedMark.SetActive(value); }
    }

    public static PartyCategoryButton Create(PartyCategory category, Transform parent)
    {
        var button = CreateButton<PartyCategoryButton>(category.ToString(), parent);
        button.category = category;
        button.m_SelectedMark = CreateMark("Selected", button.transform);
        return button;
    }

    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        if (onCategoryClick != null)
            onCategoryClick(this);
    }
}
