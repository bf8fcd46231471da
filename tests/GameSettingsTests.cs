/*
 * Changes the settings in scene 2, with no menu loaded, and expects Turkish labels, low graphics
 * and source volumes of 0.7 and 0.3 at once, the listener volume left at 1, and the sliders and
 * graphics label restored after a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSettingsTests
{
    [Fact]
    public void InGameSettingsWorkWithNoMenuLoadedAndAreKept()
    {
        Play.FirstLaunch(2);
        Play.Do("slide Music 0.7", "slide Fx 0.3", "click Language", "click Control", "click GraphicQuality");
        Assert.Equal(1f, AudioListener.volume);
        string shown = Play.Do("show");
        Assert.Contains("LanguageFlag: TurkishFlag", shown);
        Assert.Contains("ControlText: Direksiyon", shown);
        Assert.Contains("GraphicText: Düşük", shown);
        Assert.Contains("sfx source: clip=button volume=0.30", shown);
        Assert.Contains("music source: clip=none volume=0.70", shown);

        Host.Start(2);
        Assert.Equal((.7f, .3f), (Play.Get<Slider>("Music").value, Play.Get<Slider>("Fx").value));
        Assert.Contains("GraphicText: Düşük", Play.Do("show"));
    }
}
