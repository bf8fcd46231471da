/*
 * Checks two menu animations over simulated time: the TouchToStart text's alpha goes from full to
 * clear and back toward half, and after scene 2 loads the Count object grows to full size within
 * 0.45 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests
{
    [Fact]
    public void TouchToStartPulsesAndTheCountBouncesIn()
    {
        Play.FirstLaunch(1);
        Text touch = Play.Get<Text>("TouchToStart");
        Play.Do("wait 1");
        Assert.InRange(touch.color.a, .95f, 1f);
        Play.Do("wait 1");
        Assert.InRange(touch.color.a, 0f, .05f);
        Play.Do("wait 0.5");
        Assert.InRange(touch.color.a, .4f, .6f);

        Play.Do("scene 2");
        Transform count = Scenes.Find("Count").transform;
        Play.Do("wait 0.2");
        Assert.InRange(count.localScale.x, .1f, .99f);
        Play.Do("wait 0.25");
        Assert.Equal(Vector3.one, count.localScale);
    }
}
