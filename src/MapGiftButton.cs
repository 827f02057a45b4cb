/*
 * Plays a pop-in and endless pulse on a gift button, and on click runs a one-time close sequence.
 * The sequence shrink-pulses the button, plays its child particle systems, marks it clicked and
 * then hides its parent. isPlayingAnim and isClicked together stop a second sequence from
 * starting.
 */
using System.Collections;
using UnityEngine;

public class MapGiftButton : CCButton {
    [HideInInspector] public Vector3 targetPostion;
    [HideInInspector] public GameObject scrollContent;
    [HideInInspector] public Vector3 scrollContentOriginPosition;

    private bool isPlayingAnim;

    private void OnEnable() {
        // Starts small so the pop-in grows from 0.3, and restarts each time the button is enabled.
        gameObject.transform.localScale = Vector3.one * 0.3f;
        StartCoroutine("PlayScaleAnim");
    }

    private void OnDisable() {
        StopCoroutine("PlayScaleAnim");
        // Stopping the coroutine leaves started tweens running, so the looping pulse is cancelled
        // here.
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// Grows toward 1.3 over 0.5s, settles to 1 over 0.16s, then pulses between 1 and 1.1.
    /// </summary>
    IEnumerator PlayScaleAnim() {
        CCAction.ScaleTo(gameObject, Vector3.one * 1.3f, 0.5f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.5f);
        CCAction.ScaleTo(gameObject, Vector3.one * 1f, 0.16f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.16f);
        LeanTween.scale(gameObject, Vector3.one * 1.1f, 1).setLoopPingPong();
    }

    protected override void OnButtonClick() {
        base.OnButtonClick();
        this.OnGiftClicked();
    }

    public bool isClicked { get; set; }
    public void OnGiftClicked() {
        // isClicked is set only near the end of the sequence, so earlier repeat clicks are caught
        // by isPlayingAnim.
        if (this.isClicked) {
            return;
        }
        this.StartCoroutine(this.GiftBoxCloseAnim());
        
    }

    IEnumerator GiftBoxCloseAnim() {
        if (isPlayingAnim) {
            yield break;
        }
        isPlayingAnim = true;
        // Stops the pop-in and the endless pulse, so the shrink-pulse alone drives the scale.
        StopCoroutine("PlayScaleAnim");
        LeanTween.cancel(gameObject);
        GameMainController.SetCommonMaskAlpha(0f);
        LeanTween.scale(gameObject, Vector3.one * 0.75f, 0.15f).setLoopPingPong();
        yield return new WaitForSeconds(0.9f);
        ParticleSystem[] tParticleSystems = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < tParticleSystems.Length; i++) {
            tParticleSystems[i].Play();
        }
        yield return new WaitForSeconds(0.1f);
        isClicked = true;
        yield return new WaitForSeconds(1f);
        // Hiding the parent also disables this object, so OnDisable cancels the shrink-pulse
        // tween.
        transform.parent.gameObject.SetActive(false);
    }
}
