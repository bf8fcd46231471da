/*
 * Walks the menu tour: the guide slides in and types its greeting, a tap shows the full text and
 * the mask over OuterMask0, and each opened or closed target moves the mask on to OuterMask1, 2
 * and 3 with its position and scale. Opening an industrial level turns masking off and clears the
 * text until a later tap, the end is saved as tutorial_menu 1, and Tutorial is hidden once Loading
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TourTests
{
    static bool Shown(string name) => Scenes.Find(name).activeSelf;

    [Fact]
    public void TourRunsFromGreetingToSavedEnd()
    {
        Play.FirstLaunch(1);
        RectTransform guide = (RectTransform)Scenes.Find("Guide").transform;
        RectTransform mask = (RectTransform)Scenes.Find("Mask").transform;
        ToJ.Mask masking = mask.GetComponent<ToJ.Mask>();
        Play.Do("wait 1.1");
        Assert.Equal(0f, guide.anchoredPosition.x);
        // Five to seven characters at 1.1 seconds mean the greeting is still being typed out.
        Assert.InRange(Play.Get<Text>("GuideText").text.Length, 5, 7);
        Assert.False(Shown("TouchToContinue"));
        Play.Do("wait 3.5", "tap");
        Assert.Equal("Hello driver! Let me show you around.", Play.Get<Text>("GuideText").text);
        Assert.True(masking.IsMaskingEnabled && Shown("OuterMask0"));

        Play.Do("wait 0.6", "open GarageButton", "wait 1.1");
        Assert.Equal((false, true), (Shown("OuterMask0"), Shown("OuterMask1")));
        Assert.Equal((300f, 1f), (mask.anchoredPosition.x, mask.localScale.x));
        Play.Do("close GarageBuy", "wait 1.1");
        Assert.Equal((false, true), (Shown("OuterMask1"), Shown("OuterMask2")));
        Assert.Equal(250f, mask.anchoredPosition.x);
        Play.Do("open GameModesButton", "wait 1.1");
        Assert.Equal((false, true), (Shown("OuterMask2"), Shown("OuterMask3")));
        Assert.Equal((0f, 2f), (mask.anchoredPosition.x, mask.localScale.x));

        Play.Do("open LevelSelectIndustrial", "wait 0.1");
        Assert.False(masking.IsMaskingEnabled);
        Assert.Equal("", Play.Get<Text>("GuideText").text);
        Play.Do("wait 4.5", "tap");
        Assert.Equal("Park well in each level to earn money.", Play.Get<Text>("GuideText").text);
        Assert.True(masking.IsMaskingEnabled && Shown("OuterMask2") && !Shown("OuterMask3"));
        Assert.Equal(250f, mask.anchoredPosition.x);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_menu"));

        Play.Do("open Loading", "wait 0.1");
        Assert.False(Shown("Tutorial"));
    }
}
