/*
 * Slides a mask and a separate light effect from their start to their end positions over
 * moveTotalTime, then deactivates itself. While moving, the render queue of the mask and every
 * renderer under target is raised by 900, then lowered by 900 at the end to restore the original
 * value.
 */
using UnityEngine;

public class VenueMaskMove : MonoBehaviour 
{
    //开始位置（本地坐标）0,-15,-90
    public Vector3 startPos;

    //结束位置（本地坐标）0,9,-90
    public Vector3 endPos;

    //光效开始位置
    public Vector3 effectStartPos;

    //光效结束位置
    public Vector3 effectEndPos;

    //是否自动移动到开始位置
    public bool autoFromStartPos=true;

    //移动需要的时间
    public float moveTotalTime = 1.0f;

    //计时器
    private float m_MoveTime;

    //是否需要移动
    private bool m_IsMoving;

    //需要渲染比routReatureCamera低的物体
    public GameObject target;

    //遮罩光效
    public GameObject effect;
    
    //遮罩渲染组件
    private Renderer m_MaskRenderer;

    //目标渲染组件集合
    private Renderer[] m_TargetRenderers;

    void Start()
    {
        //获取渲染组件
        m_MaskRenderer = GetComponent<Renderer>();
        // includeInactive is true, so renderers on inactive children of target also get the queue
        // shift.
        m_TargetRenderers = target.GetComponentsInChildren<Renderer>(true);
        //提升渲染组件提升渲染队列
        ChangeRenderQueue(900);

        //开始计时
        m_MoveTime = 0.0f;
        //开始移动
        m_IsMoving = true;
        //如果需要将位置跳转到开始位置
        if (autoFromStartPos)
        {
            // Otherwise startPos is overwritten with the current position, and its serialized
            // value is not used.
            transform.localPosition = startPos;
        }
        else
        {
            //否则从当前位置开始移动
            startPos = transform.localPosition;
        }
    }

    void Update()
    {
        //如果需要移动
        if (m_IsMoving)
        {
            m_MoveTime += Time.deltaTime;

            // Vector3.Lerp clamps t to 0..1, so the last frame lands exactly on endPos even when
            // m_MoveTime overshoots.
            transform.localPosition = Vector3.Lerp(startPos, endPos, m_MoveTime / moveTotalTime);
            effect.transform.localPosition = Vector3.Lerp(effectStartPos, effectEndPos, m_MoveTime / moveTotalTime);

            //检查是否移动完成
            if (m_MoveTime >= moveTotalTime)
            {
                //重置渲染组件渲染队列
                ChangeRenderQueue(-900);
                m_IsMoving = false;
                gameObject.SetActive(false);
            }
        }
    }

    //修改渲染组件渲染队列
    private void ChangeRenderQueue(int value)
    {
        // Renderer.material gives each renderer its own material instance, so shared materials
        // keep their queue.
        m_MaskRenderer.material.renderQueue += value;
        for (int i = 0; i < m_TargetRenderers.Length; i++)
        {
            m_TargetRenderers[i].material.renderQueue += value;
        }
    }
}
