using System;
using UnityEngine;
using UnityEngine.EventSystems;

public enum GameButtonID { None, Popup_Close }

/// <summary>
/// Base of the game's buttons. A tap calls OnButtonClick, which calls onClick. Taps are ignored
/// while GameMainController has touch disabled.
/// </summary>
public class CCButton : MonoBehaviour, IPointerClickHandler
{
    public GameButtonID ButtonID;

    public Action<CCButton> onClick;

    public string flurryKey;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameMainController.TouchEnable)
            return;
        OnButtonClick();
    }

    protected virtual void OnButtonClick()
    {
        if (onClick != null)
            onClick(this);
    }

    protected static T CreateButton<T>(string name, Transform parent) where T : CCButton
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>A hidden child that shows a state of the button, such as its selection.</summary>
    protected static GameObject CreateMark(string name, Transform parent)
    {
        var mark = new GameObject(name);
        mark.transform.SetParent(parent, false);
        mark.SetActive(false);
        return mark;
    }
}
