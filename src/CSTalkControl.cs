/*
 * Plays a talk bubble as a coroutine: the object slides, the bubble pops open, holds, shrinks
 * back, and the object slides again, with a sound at each step.
 */
using UnityEngine;
using System.Collections;

public class CSTalkControl : MonoBehaviour {

	[SerializeField]
	private GameObject m_Talk;
	[SerializeField]
	private float m_ShowTime;

	void Start()
	{
		// The bubble starts invisible at zero scale, so the scale-up in Show grows it from
		// nothing.
		m_Talk.transform.localScale = Vector3.zero;
	}

	public IEnumerator Show()
	{
		CCSound.Play(GameAudioType.Story_Move);
		CCAction.MoveLocalX(gameObject, 300.0f, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds (0.3f);

		CCSound.Play(GameAudioType.Story_Scale);
		CCAction.ScaleTo (m_Talk, Vector3.one, 0.2f, LeanTweenType.linear).setEase (LeanTweenType.easeOutBack);
		// Waiting includes the 0.2s scale-up, so the bubble stays fully open for m_ShowTime; with
		// 2.0 this waits 2.2s.
		yield return new WaitForSeconds (m_ShowTime + 0.2f);
		CCSound.Play(GameAudioType.Story_Scale);
		CCAction.ScaleTo (m_Talk, Vector3.zero, 0.2f, LeanTweenType.linear).setEase (LeanTweenType.easeInBack);
		yield return new WaitForSeconds (0.2f);

		CCSound.Play(GameAudioType.Story_Move);
		CCAction.MoveLocalX(gameObject, -100.0f, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds (0.3f);
	}
}
