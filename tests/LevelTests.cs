/*
 * Drives levels through the host's text commands and checks what is shown, logged and saved.
 * Parking counts only in gear 2 and moves the bay on; a win pays its prize, unlocks the next level
 * and writes the game data file; a crash opens the game-over menu, where tickets skip the level;
 * the interstitial depends on the drawn number and on ads; and double gold pays the prize again.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Uses activeInHierarchy, so an object also counts as hidden when a parent is inactive.
    /// </summary>
    static bool Shown(string name) => Scenes.Find(name).activeInHierarchy;

    /// <summary>
    /// Sets GameManager.instance's private randomNumber by reflection so a test fixes the draw;
    /// with no such field, GetField gives null and SetValue throws.
    /// </summary>
    static void Draw(int number) =>
        typeof(GameManager).GetField("randomNumber", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameManager.instance, number);

    // Night city, level 1: the first bay with gear 2, then the last one.
    static string FinishNightCityLevel() =>
        Play.Heard("mode 1", "scene 2", "gear 2", "park", "wait 0.1", "leave", "wait 1.5", "park", "wait 1.5");

    [Fact]
    public void ParkingNeedsGearTwoThenTheBayMovesOn()
    {
        Play.FirstLaunch();
        // Parking without gear 2 only shows the hint; leaving hides it, and arrow turns ParkArrow
        // off before the real attempt.
        Play.Do("mode 1", "scene 2", "park", "wait 0.1");
        Assert.True(Shown("GearHint"));
        Play.Do("leave", "wait 0.1");
        Assert.False(Shown("GearHint"));
        Play.Do("arrow");
        Assert.False(Shown("ParkArrow"));

        Play.Do("park", "wait 0.1");
        Assert.True(Shown("GearHint"));
        Play.Do("gear 2", "wait 0.1");
        Assert.True(Shown("Tick") && Shown("ParkArrow"));
        // After a success the bay is expected at (6, 0, 10), and 1.5 seconds later the tick is
        // hidden with its x and y scale at 0.
        Assert.Equal(new Vector3(6f, 0f, 10f), Scenes.Find("Bay").transform.position);
        Play.Do("wait 1.5");
        Assert.False(Shown("Tick"));
        Assert.Equal(new Vector3(0f, 0f, 1f), Scenes.Find("Tick").transform.localScale);
    }

    [Fact]
    public void IndustrialWithoutTheGameTutorialKeyRunsNoChecks()
    {
        // Scene 2 loaded with no mode chosen and no tutorial_game key expects no tick, hint or
        // game-over menu, even after a hit; setting the key to 1 turns the checks on.
        Play.FirstLaunch();
        Play.Do("scene 2", "gear 2", "park", "wait 0.1", "hit", "wait 0.1");
        Assert.False(Shown("Tick") || Shown("GearHint") || Shown("GameOverMenu"));

        PlayerPrefs.SetInt("tutorial_game", 1);
        Play.Do("scene 2", "gear 2", "park", "wait 0.1");
        Assert.True(Shown("Tick"));
    }

    [Fact]
    public void SuccessRevealsThePrizePaysItUnlocksTheNextLevelAndSaves()
    {
        Play.FirstLaunch();
        string heard = FinishNightCityLevel();
        // Two effect sounds then a punch; carriage returns are dropped so the check holds with
        // either line ending.
        Assert.Contains("sound: effect\nsound: effect\nsound: punch", heard.Replace("\r", ""));
        Assert.Equal(Vector3.one, Scenes.Find("CompletedTitle").transform.localScale);
        Assert.Equal(0f, ((RectTransform)Scenes.Find("EarnedGold").transform).anchoredPosition.x);
        string shown = Play.Do("show");
        Assert.Contains("NextLevel: 2", shown);
        Assert.Contains("EarnedGold: 500", shown);
        // A first win on night city level 1 pays 500, unlocks night city level 2 and leaves
        // industrial at 1; LoadGameData reads the same money back from the file.
        Assert.Equal((500, 2, 1), (PersistentData.instance.playerMoney, PersistentData.instance.unlockedNightCity, PersistentData.instance.unlockedIndustrial));
        Assert.Equal(500, PersistentData.LoadGameData().playerMoney);
    }

    [Fact]
    public void ReplayOfTheLastLevelPaysNothingAndHasNoNextLevel()
    {
        Play.FirstLaunch(1);
        // With 26 unlocked and level 25 played, the win is a replay, so no prize, no next level
        // and no change to the unlock count are expected.
        PersistentData.instance.unlockedNightCity = 26;
        Play.Do("level 25");
        FinishNightCityLevel();
        string shown = Play.Do("show");
        Assert.Contains("NextLevel: -", shown);
        Assert.Contains("EarnedGold: 0", shown);
        Assert.Equal((0, 26), (PersistentData.instance.playerMoney, PersistentData.instance.unlockedNightCity));
    }

    [Fact]
    public void ProgressIsReadBackAfterARestart()
    {
        Play.FirstLaunch();
        // Seven tickets go straight into PlayerPrefs and three fields onto the live data, all
        // expected back after Engine.Quit and a fresh start of scene 2.
        PlayerPrefs.SetInt(Constants.TICKET_AMOUNT, 7);
        Play.Do("mode 1", "scene 2");
        (PersistentData.instance.ownedCarIndex, PersistentData.instance.isRemovedAds, PersistentData.instance.isUnlockedNightCity) = (3, true, true);
        FinishNightCityLevel();

        Engine.Quit();
        Host.Start(2);
        PersistentData data = PersistentData.instance;
        Assert.Equal((500, 2, 1, 3, 7), (data.playerMoney, data.unlockedNightCity, data.unlockedIndustrial, data.ownedCarIndex, data.ticket));
        Assert.True(data.isRemovedAds && data.isUnlockedNightCity);
    }

    [Fact]
    public void CrashEndsTheLevel()
    {
        Play.FirstLaunch();
        Play.Do("mode 1", "scene 2");
        // Draw 0 gives the crash path with no ad; the throttle set to 1 is expected back at 0 once
        // the game is over.
        Draw(0);
        EVP.VehicleController car = Play.Get<EVP.VehicleController>("Car");
        car.throttleInput = 1f;
        string heard = Play.Heard("hit", "wait 1.5");
        // Exactly three effect sounds, where a win ends on a punch.
        Assert.Equal("sound: effect\nsound: effect\nsound: effect\n", heard.Replace("\r", ""));
        Assert.True(Shown("GameOverTitle") && Shown("SkipLevelEntry") && Shown("Home"));
        Assert.Equal(0f, car.throttleInput);
        Assert.True(Play.Get<Button>("SkipLevel").interactable);

        // After the crash, parking in gear 2 no longer scores.
        Play.Do("gear 2", "park", "wait 0.1");
        Assert.False(Shown("Tick"));
    }

    [Fact]
    public void InterstitialNeedsDrawTwoAndAdsAndReplaysCannotSkip()
    {
        Play.FirstLaunch();
        Play.Do("mode 1", "scene 2");
        // Draw 2 shows the interstitial; with ads removed the same draw shows none, and with
        // unlockedNightCity at 2 level 1 is a replay, so SkipLevel is not interactable.
        Draw(2);
        Assert.Contains("ad shown: gameinterstitial", Play.Heard("hit", "wait 0.1"));

        PersistentData.instance.isRemovedAds = true;
        PersistentData.instance.unlockedNightCity = 2;
        Play.Do("scene 2");
        Draw(2);
        Assert.DoesNotContain("ad shown", Play.Heard("hit", "wait 0.1"));
        Assert.False(Play.Get<Button>("SkipLevel").interactable);
    }

    [Fact]
    public void SkipLevelSpendsTicketsUnlocksAndLoadsTheNextLevel()
    {
        Play.FirstLaunch();
        // Three saved tickets less the skip's two leave 1, in the live data and in PlayerPrefs;
        // the file records level 2 unlocked and the scene reloads with a new GameManager.
        PlayerPrefs.SetInt(Constants.TICKET_AMOUNT, 3);
        Play.Do("mode 1", "scene 2", "hit", "wait 1.5");
        GameManager played = GameManager.instance;
        Assert.Contains("ad shown: skiplevel", Play.Heard("click SkipLevel", "wait 0.1"));
        Assert.Equal((1, 2, 2), (PersistentData.instance.ticket, PersistentData.instance.selectedLevel, PersistentData.instance.unlockedNightCity));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.TICKET_AMOUNT));
        Assert.Equal(2, PersistentData.LoadGameData().unlockedNightCity);
        Assert.NotSame(played, GameManager.instance);
        Assert.False(Shown("GameOverMenu"));
    }

    [Fact]
    public void DoubleGoldPaysThePrizeAgainWithTheGreenMoneyAnimation()
    {
        Play.FirstLaunch();
        FinishNightCityLevel();
        Text gold = Play.Get<Text>("EarnedGold");
        // The 500 prize is paid again, so the money and gold text reach 1,000; the text turns
        // green with blue at 0, and blue is back to 1 by 0.5 seconds after the click.
        Assert.Contains("ad shown: extragold", Play.Heard("click DoubleGold", "wait 0.2"));
        Assert.Equal((1f, 0f), (gold.color.g, gold.color.b));
        Assert.Equal("1,000", gold.text);
        Assert.Equal(1000, PersistentData.instance.playerMoney);
        Assert.Equal(1000, PersistentData.LoadGameData().playerMoney);
        Play.Do("wait 0.3");
        Assert.Equal(1f, gold.color.b);
    }
}
