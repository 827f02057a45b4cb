using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scrolling list: a ScrollRect over a grid of buttons.
/// </summary>
public class CCScrollControl : MonoBehaviour
{
    [SerializeField]
    private CCGridGroup m_GridGroup;

    [SerializeField]
    private ScrollRect m_ScrollRect;

    private Vector3 m_GridStartPos;

    public CCGridGroup GridGroup { get { return m_GridGroup; } }

    public ScrollRect ScrollRect { get { return m_ScrollRect; } }

    void Awake()
    {
        m_GridStartPos = m_GridGroup.transform.localPosition;
    }

    /// <summary>
    /// Lays the grid's children out and puts the grid back where it started, after a slide-out.
    /// </summary>
    public void InitSize()
    {
        m_GridGroup.Layout();
        m_GridGroup.transform.localPosition = m_GridStartPos;
    }

    /// <summary>Destroys the grid's children at the end of the frame.</summary>
    public void Clear()
    {
        for (int i = 0; i < m_GridGroup.transform.childCount; i++)
        {
            Destroy(m_GridGroup.transform.GetChild(i).gameObject);
        }
    }

    public void SetGridEnable(bool enable)
    {
        m_GridGroup.gameObject.SetActive(enable);
    }
}
