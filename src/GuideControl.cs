using UnityEngine;

/// <summary>
/// The guide hand that points the player at the next tap.
/// </summary>
public class GuideControl : MonoBehaviour
{
    public void ShowHandClick(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }

    public void HideHandClick()
    {
        gameObject.SetActive(false);
    }
}
