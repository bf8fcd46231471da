/*
 * Checks the starter pack and the shop badges in the menu. The pack's countdown keeps its
 * remaining time while closed and across restarts, turns red under a minute, and hides at zero or
 * once car 12 is owned; its panel slides in and out. The two badges move into their shop slots
 * after one second, with slots one and four as the fallback for some choices.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfferTests
{
    static string Countdown() => Play.Get<Text>("StarterPackTime").text;

    [Fact]
    public void StarterPackCountsDownResumesAndSlidesItsPanel()
    {
        Play.FirstLaunch(1);
        Assert.Equal("01:59:59", Countdown());
        Play.Do("wait 1");
        Assert.Equal("01:59:58", Countdown());
        // Closing, waiting five seconds and opening takes only one second off, and a restart one
        // more.
        Play.Do("close StarterPack", "wait 5", "open StarterPack");
        Assert.Equal("01:59:57", Countdown());
        Host.Start(1);
        Assert.Equal("01:59:56", Countdown());

        RectTransform panel = (RectTransform)Scenes.Find("StarterPackPanel").transform;
        Play.Do("click StarterPack", "wait 0.6");
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(0f, panel.anchoredPosition.y);
        // Closed, the panel is expected inactive and 600 below its open spot.
        Play.Do("click StarterBack", "wait 0.6");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(-600f, panel.anchoredPosition.y);
    }

    [Fact]
    public void StarterPackTurnsRedUnderAMinuteAndHidesAtZeroOrOnceCar12IsOwned()
    {
        Play.FirstLaunch();
        // From a saved 00:01:01, one second of waiting gives 00:00:59, under a minute, so green
        // drops to 0; sixty-one more seconds reach zero and hide the pack.
        PlayerPrefs.SetString("starter_pack_time", "00:01:01");
        Host.Start(1);
        Text text = Play.Get<Text>("StarterPackTime");
        Assert.Equal(1f, text.color.g);
        Play.Do("wait 1");
        Assert.Equal(("00:00:59", 0f), (text.text, text.color.g));
        Play.Do("wait 61");
        Assert.False(Scenes.Find("StarterPack").activeSelf);

        PlayerPrefs.DeleteAll();
        Host.Start(1);
        // Owning car 12 hides the pack on its next open.
        Garage.instance.carData.carDataSlots[12].isCarUnlocked = true;
        Play.Do("close StarterPack", "open StarterPack");
        Assert.False(Scenes.Find("StarterPack").activeSelf);
    }

    [Fact]
    public void ShopBadgesTakeTheirSlotsAfterOneSecond()
    {
        Play.FirstLaunch(1);
        Play.Do("wait 0.9");
        // At 0.9 seconds the badge's parent has no parent, so it is not yet under a slot.
        Assert.Null(Scenes.Find("BestValue").transform.parent.parent);
        Play.Do("wait 0.2");
        Assert.Equal("Slot2", Scenes.Find("BestValue").transform.parent.name);
        Assert.Equal("Slot3", Scenes.Find("MostPopular").transform.parent.name);
        Vector2 at = ((RectTransform)Scenes.Find("MostPopular").transform).anchoredPosition;
        Assert.Equal((-55f, 75f), (at.x, at.y));
    }

    /// <summary>
    /// Best value 0 with most popular 3, or both 2, are expected to land the badges in slots 1 and
    /// 4.
    /// </summary>
    [Theory]
    [InlineData(0, 3)]
    [InlineData(2, 2)]
    public void ShopBadgesFallBackToSlotsOneAndFour(int bestValue, int mostPopular)
    {
        Play.FirstLaunch(1);
        RemoteControlMenu shop = Play.Get<RemoteControlMenu>("Shop");
        (shop.bestValue, shop.mostPopular) = (bestValue, mostPopular);
        Play.Do("wait 1.1");
        Assert.Equal("Slot1", shop.bestValueObject.transform.parent.name);
        Assert.Equal("Slot4", shop.mostPopularObject.transform.parent.name);
    }
}
