/*
 * Follows the splash over about 2.2 seconds: the spec slides in to near 0, the first logo fades
 * out, the second logo and the loading bar appear and the bar fills, then scene 1 loads showing no
 * money.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashSlidesFadesAndLoadsTheMenu()
    {
        Play.FirstLaunch();
        RectTransform spec = (RectTransform)Scenes.Find("NeutrinoSpec").transform;
        Image logo = Play.Get<Image>("NeutrinoLogo");
        Image bar = Play.Get<Image>("Loading");

        Play.Do("wait 0.8");
        Assert.InRange(spec.anchoredPosition.x, 390f, 400f);
        Play.Do("wait 0.8");
        Assert.InRange(spec.anchoredPosition.x, 0f, 10f);
        Assert.Equal(1f, logo.color.a, 2);
        Play.Do("wait 0.35");
        Assert.Equal(0f, logo.color.a, 2);
        Assert.True(Scenes.Find("PsLogo").activeSelf);
        Assert.True(Scenes.Find("Loading").activeSelf);
        Play.Do("wait 0.02");
        Assert.InRange(bar.fillAmount, .1f, .9f);

        Play.Do("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Money: 0", Play.Do("show"));
    }
}
