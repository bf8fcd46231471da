/*
 * Checks the settings: the music and effect sliders set their sources' volumes, the control,
 * graphics and language buttons cycle and relabel, all choices survive a restart, and the language
 * follows the system culture only on a first launch.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsSetVolumesAndLabelsAndAreKept()
    {
        Play.FirstLaunch();
        // Three seconds carry the game from the splash, scene 0, to the menu before the settings
        // are touched.
        Play.Do("wait 3", "slide Music 0.8", "slide Fx 0.3", "click Control", "click GraphicQuality", "click Language");
        string shown = Play.Do("show");
        Assert.Contains("ControlText: Direksiyon", shown);
        Assert.Contains("GraphicText: Düşük", shown);
        Assert.Contains("LanguageFlag: TurkishFlag", shown);
        Assert.Contains("music source: clip=menuMusic volume=0.80 playing=True", shown);
        Assert.Contains("sfx source: clip=button volume=0.30", shown);

        Host.Start();
        Play.Do("wait 3");
        Assert.Equal(.8f, Play.Get<Slider>("Music").value);
        Assert.Equal(.3f, Play.Get<Slider>("Fx").value);
        shown = Play.Do("show");
        Assert.Contains("music source: clip=menuMusic volume=0.80", shown);
        // The clicks left the button clip on the effect source; after the restart nothing has been
        // clicked, so it has none.
        Assert.Contains("sfx source: clip=none volume=0.30", shown);
        Assert.Contains("ControlText: Direksiyon", shown);
        Assert.Contains("GraphicText: Düşük", shown);
    }

    [Fact]
    public void CyclesWrapToTheFirstChoice()
    {
        Play.FirstLaunch(1);
        // Three control clicks return to Arrows and six language clicks to English, so both cycles
        // wrap; one graphics click gives Low, as in the test above.
        Play.Do("click Control", "click Control", "click Control", "click GraphicQuality");
        for (int i = 0; i < 6; i++)
        {
            Play.Do("click Language");
        }
        string shown = Play.Do("show");
        Assert.Contains("ControlText: Arrows", shown);
        Assert.Contains("GraphicText: Low", shown);
        Assert.Contains("LanguageFlag: EnglishFlag", shown);
    }

    [Fact]
    public void SystemLanguageIsTheDefaultOnlyOnFirstLaunch()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // fr-FR makes the stub's systemLanguage French, so a first launch labels in French;
            // after switching to German, a restart keeps French because a choice is already saved.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Play.FirstLaunch(1);
            Assert.Contains("ControlText: Flèches", Play.Do("show"));

            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            Host.Start(1);
            Assert.Contains("LanguageFlag: FrenchFlag", Play.Do("show"));
        }
        finally
        {
            // Restored even on failure so later tests see the culture they started with.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
