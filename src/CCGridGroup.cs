using UnityEngine;

/// <summary>
/// Lays its children out in rows, left to right and top to bottom.
/// </summary>
public class CCGridGroup : MonoBehaviour
{
    [SerializeField]
    private GridInfo m_Info;

    public void SetInfo(GridInfo info)
    {
        m_Info = info;
    }

    public void Layout()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int column = i % m_Info.columns;
            int row = i / m_Info.columns;
            transform.GetChild(i).localPosition = new Vector3(column * m_Info.cellSize.x, -row * m_Info.cellSize.y, 0);
        }
    }
}
