using UnityEngine;

/// <summary>
/// The game's tweens, each a LeanTween tween with its ease.
/// </summary>
public static class CCAction
{
    public static LTDescr MoveLocalX(GameObject obj, float x, float time, LeanTweenType type)
    {
        return LeanTween.moveLocalX(obj, x, time).setEase(type);
    }

    public static LTDescr MoveLocalY(GameObject obj, float y, float time, LeanTweenType type)
    {
        return LeanTween.moveLocalY(obj, y, time).setEase(type);
    }

    public static LTDescr ScaleTo(GameObject obj, Vector3 scale, float time, LeanTweenType type)
    {
        return LeanTween.scale(obj, scale, time).setEase(type);
    }
}
