/*
 * Drives the main camera along an animated rig. The Animation on this object moves m_MoveTrans,
 * which is turned each frame to face m_LookTrans, and the camera copies its local position and
 * world rotation. Play lets the Animation component run on its own and follows it until the clip's
 * length has passed. PlayByFrame samples the clip itself, one step per rendered frame, and pauses
 * while the time scale is zero. PlayAnimation starts the sampled version and keeps the coroutine
 * handle, so a restart or Stop halts the previous run.
 */
using UnityEngine;
using System.Collections;

public class CameraFlowerControl : MonoBehaviour {

    [SerializeField]
    private Transform m_MoveTrans;
    [SerializeField]
    private Transform m_LookTrans;
    private float m_length;
    /// <summary>
    /// Zero until Start has run, because it is read from the default clip there.
    /// </summary>
    public float Length { get { return m_length; } }
    private Coroutine m_PlayCoroutine;
   
    void Start()
    {
        m_length = GetComponent<Animation>().clip.length;
    }

    public void PlayAnimation()
    {
        // Stopping the earlier run first keeps two coroutines from writing the camera in the same
        // frame.
        if (m_PlayCoroutine != null)
        {
            StopCoroutine(m_PlayCoroutine);
        }
        m_PlayCoroutine = StartCoroutine(PlayByFrame());
    }

    public IEnumerator Play(string aniName = "")
    {
        var ani = GetComponent<Animation>();
        if (aniName == string.Empty)
        {
            ani.Play();
        }
        else
        {
            ani.Play(aniName);
        }

        // With no name given, the default clip's name is used, so the length matches the clip that
        // ani.Play() started.
        var length = CCTool.GetAnimLength(gameObject, aniName == string.Empty ? ani.clip.name : aniName);
        var time = Time.time;
        while (true)
        {
            if(Time.time - time > length)
            {
                break;
            }
            // The check sits inside the loop, so the coroutine ends quietly if either transform is
            // destroyed during playback.
            if(m_MoveTrans == null || m_LookTrans == null)
            {
                yield break;
            }
            m_MoveTrans.LookAt(m_LookTrans.position);
            Camera.main.transform.localPosition = m_MoveTrans.localPosition;
            Camera.main.transform.eulerAngles = m_MoveTrans.eulerAngles;
            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator PlayByFrame(string aniName = "")
    {
        var ani = GetComponent<Animation>();
        AnimationClip clip;
        if (aniName == string.Empty)
        {
            clip=ani.clip;
        }
        else
        {
            clip = ani.GetClip(aniName);
        }
        if (clip == null)
            yield break;
        var length = CCTool.GetAnimLength(gameObject, clip.name);
        // Steps are counted at 30 per second of clip. A 2.5 s clip gives allframe 75, and step x
        // samples time x / 75 * 2.5, so the last step lands exactly on 2.5 s.
        var allframe = (int) (length*30);
        float x = 0;
        while (x < allframe)
        {
            // While timeScale is 0 the loop waits without advancing x, so playback resumes from
            // the same step.
            if(Time.timeScale == 0)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            x += 1;
            // Each rendered frame advances one step, so the real playing time follows the frame
            // rate rather than the clip length.
            clip.SampleAnimation(gameObject, x / allframe * length);
            m_MoveTrans.LookAt(m_LookTrans.position);
            Camera.main.transform.localPosition = m_MoveTrans.localPosition;
            Camera.main.transform.eulerAngles = m_MoveTrans.eulerAngles;
            yield return new WaitForEndOfFrame();
        }
    }

    public void Stop()
    {
        if (m_PlayCoroutine != null)
        {
            StopCoroutine(m_PlayCoroutine);
        }
    }
}
