/*
 * Steps each scene script frame by frame with Scenes.Run and checks its transforms, flags and
 * logged sounds at set times. The scripts covered are the talk bubble, the gift, the venue mask
 * and the flower camera. Audio shows up in Log as lines that start with "[audio]". Mask alpha is
 * read through GameMainController's common mask.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest
{
    [Fact]
    public void TalkBubblePopsHoldsForShowTimeAndLeaves()
    {
        // The argument is the show time: the bubble holds for 1 s.
        var talk = Scenes.BuildTalk(1f);
        Scenes.Run(Scenes.FrameTime);
        var bubble = talk.transform.GetChild(0);
        // The bubble is hidden at scale zero until Show runs.
        Assert.Equal(0f, bubble.localScale.x);

        talk.StartCoroutine(talk.Show());
        // 0.3 s of moving in brings the talk to x 300. The next 0.2 s scales the bubble up to 1.
        Scenes.Run(0.3f);
        Assert.Equal(300f, talk.transform.localPosition.x, 2);
        Scenes.Run(0.2f);
        Assert.Equal(1f, bubble.localScale.x, 3);
        // The bubble is still full size at 0.95 s into the 1 s hold. It is gone 0.3 s later, and
        // the talk reaches x -100 after a final 0.3 s.
        Scenes.Run(0.95f);
        Assert.Equal(1f, bubble.localScale.x, 3);
        Scenes.Run(0.3f);
        Assert.Equal(0f, bubble.localScale.x, 3);
        Scenes.Run(0.3f);
        Assert.Equal(-100f, talk.transform.localPosition.x, 2);
        // Keeps only the last path segment of each audio line, so the test checks the order of
        // clip names.
        var sounds = Log.Where(line => line.StartsWith("[audio]")).Select(line => line.Split('/').Last());
        Assert.Equal(new[] { "Story_Move", "Story_Scale", "Story_Scale", "Story_Move" }, sounds);
    }

    [Fact]
    public void GiftPopsInPulsesAndOpensOnATap()
    {
        var gift = Scenes.BuildGift();
        // The gift starts at 0.3. It reaches 1.3 at 0.5 s, settles to 1 at 0.7 s, and pulses to
        // 1.1 a second later.
        Assert.Equal(0.3f, gift.transform.localScale.x, 3);
        Scenes.Run(0.5f);
        Assert.Equal(1.3f, gift.transform.localScale.x, 2);
        Scenes.Run(0.2f);
        Assert.Equal(1f, gift.transform.localScale.x, 2);
        Scenes.Run(1f);
        Assert.Equal(1.1f, gift.transform.localScale.x, 2);

        Scenes.Tap(gift);
        // A tap sets the mask alpha to 0 at once.
        Assert.Equal(0f, MaskAlpha);
        Scenes.Run(0.95f);
        Assert.All(gift.GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.isPlaying));
        // The particles play before 0.95 s, but isClicked is only set between 0.95 s and 1.05 s.
        // The parent is hidden a second after that.
        Assert.False(gift.isClicked);
        Scenes.Run(0.1f);
        Assert.True(gift.isClicked);
        Scenes.Run(1f);
        Assert.False(gift.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void GiftIgnoresRepeatTaps()
    {
        var gift = Scenes.BuildGift();
        Scenes.Run(0.7f);
        Scenes.Tap(gift);
        // Alpha is set to 1 by hand, so any later tap that was handled would show up as 0.
        GameMainController.SetCommonMaskAlpha(1f);
        Scenes.Tap(gift);
        Assert.Equal(1f, MaskAlpha);
        Scenes.Run(1.1f);
        Scenes.Tap(gift);
        Assert.Equal(1f, MaskAlpha);
    }

    [Fact]
    public void VenueMaskSlidesThenPutsTheRenderQueuesBack()
    {
        var mask = Scenes.BuildVenueMask();
        var renderers = new[] { mask.GetComponent<Renderer>() }.Concat(mask.target.GetComponentsInChildren<Renderer>(true)).ToArray();
        Scenes.Run(Scenes.FrameTime);
        // After one frame, the mask and both target renderers (inactive ones included) use queue
        // 2900.
        Assert.Equal(new[] { 2900, 2900, 2900 }, renderers.Select(r => r.material.renderQueue));
        Scenes.Run(0.5f - Scenes.FrameTime);
        // At 0.5 s the mask is at y -3 and its effect at y 0.
        Assert.Equal(-3f, mask.transform.localPosition.y, 2);
        Assert.Equal(0f, mask.effect.transform.localPosition.y, 2);

        Scenes.Run(0.55f);
        // After 0.55 s more, the mask has reached y 9, turned itself off and put every queue back
        // to 2000.
        Assert.Equal(9f, mask.transform.localPosition.y);
        Assert.False(mask.gameObject.activeSelf);
        Assert.Equal(new[] { 2000, 2000, 2000 }, renderers.Select(r => r.material.renderQueue));
    }

    [Fact]
    public void FlowerCameraStepsTheClipOncePerFrameAndFollowsIt()
    {
        var flower = Scenes.BuildFlowerCamera();
        Scenes.Run(Scenes.FrameTime);
        // The clip length is only known after the first frame.
        Assert.Equal(2f, flower.Length);
        var camera = Camera.main.transform;

        // A 2 s clip gives 60 steps: the first at once, then one a frame.
        flower.PlayAnimation();
        Scenes.Run(58 * Scenes.FrameTime);
        Assert.Equal(5.8f, camera.localPosition.x, 3);
        Scenes.Run(Scenes.FrameTime);
        // The last step lands on x 6. A further frame leaves the camera there, which shows
        // playback has ended.
        Assert.Equal(6f, camera.localPosition.x, 3);
        Assert.Equal(329.04f, camera.eulerAngles.y, 2);
        Scenes.Run(Scenes.FrameTime);
        Assert.Equal(6f, camera.localPosition.x, 3);

        // Play with a clip name starts from that clip's beginning, so x returns to 0 at the 1 s
        // mark.
        flower.StartCoroutine(flower.Play("flower_path"));
        Scenes.Run(1f);
        Assert.Equal(0f, camera.localPosition.x, 1);
        Assert.Equal(2f, camera.localPosition.y, 1);
        Scenes.Run(1.1f);
        Assert.Equal(6f, camera.localPosition.x, 3);

        // A named clip longer than the default one is followed to its own end.
        flower.StartCoroutine(flower.Play("flower_rise"));
        Scenes.Run(2.5f);
        Assert.Equal(7.5f, camera.localPosition.y, 1);
        Scenes.Run(0.6f);
        Assert.Equal(9f, camera.localPosition.y, 3);
    }

    [Fact]
    public void FlowerCameraWaitsWhileTimeScaleIsZeroAndStops()
    {
        var flower = Scenes.BuildFlowerCamera();
        Scenes.Run(Scenes.FrameTime);
        var camera = Camera.main.transform;
        flower.PlayAnimation();
        Scenes.Run(0.5f);
        float paused = camera.localPosition.x;

        // With timeScale at zero the camera does not move. It moves again on the first frame after
        // resuming.
        Time.timeScale = 0;
        Scenes.Run(0.5f);
        Time.timeScale = 1;
        Assert.Equal(paused, camera.localPosition.x);
        Scenes.Run(Scenes.FrameTime);
        Assert.True(camera.localPosition.x > paused);

        // Stop freezes the camera where it is.
        flower.Stop();
        float stopped = camera.localPosition.x;
        Scenes.Run(0.5f);
        Assert.Equal(stopped, camera.localPosition.x);
    }
}
