/*
 * Checks tickets in the menu: taking one costs 2,000 coins, is refused below that or while the
 * unlimited pass is on, and stops at 24; the next free ticket counts down from about half an hour;
 * the pass runs 24 hours from its saved start across restarts, then the normal countdown returns;
 * and the offer, ticket panel and purchase pop-up open and close.
 */
using System;
using NiobiumStudios;
using UnityEngine;
using Xunit;

public class TicketTests
{
    [Fact]
    public void TakeTicketTradesCoinsForATicketAndKeepsBoth()
    {
        Play.FirstLaunch(1);
        // 4,500 less 2,000 leaves 2,500, shown with a thousands separator and still there after a
        // restart.
        Garage.instance.PlayerMoney = 4500;
        Play.Do("click TakeTicket");
        string shown = Play.Do("show");
        Assert.Contains("Money: 2,500", shown);
        Assert.Contains("Tickets: 1", shown);

        Host.Start(1);
        shown = Play.Do("show");
        Assert.Contains("Money: 2,500", shown);
        Assert.Contains("Tickets: 1", shown);
    }

    [Fact]
    public void NoTicketWithoutCoinsOrWithThePassAndNoneOverTheCap()
    {
        Play.FirstLaunch(1);
        // 1,999 is one coin short, so nothing changes.
        Garage.instance.PlayerMoney = 1999;
        Play.Do("click TakeTicket");
        Assert.Equal((0, 1999), (Garage.instance.PlayerTicket, Garage.instance.PlayerMoney));

        Garage.instance.PlayerMoney = 10000;
        PlayerPrefs.SetInt(Constants.IS_UNLIMITED, 1);
        Play.Do("click TakeTicket");
        Assert.Equal((0, 10000), (Garage.instance.PlayerTicket, Garage.instance.PlayerMoney));

        PlayerPrefs.SetInt(Constants.IS_UNLIMITED, 0);
        // From 23 one more ticket is taken, reaching 24; then the button is not interactable and
        // the click reports that.
        Garage.instance.PlayerTicket = 23;
        Play.Do("click TakeTicket");
        Assert.Equal((24, 8000), (Garage.instance.PlayerTicket, Garage.instance.PlayerMoney));
        Assert.Equal("TakeTicket is not interactable\n", Play.Do("click TakeTicket"));
    }

    [Fact]
    public void NextTicketCountsDown()
    {
        Play.FirstLaunch(1);
        Play.Do("wait 1");
        TimeSpan first = TimeSpan.Parse(Play.Get<UnityEngine.UI.Text>("NextTicket").text);
        Play.Do("wait 2");
        TimeSpan later = TimeSpan.Parse(Play.Get<UnityEngine.UI.Text>("NextTicket").text);
        // One second in, the next ticket is 1790 to 1799 seconds away, and two seconds of waiting
        // take two seconds off.
        Assert.InRange(first.TotalSeconds, 1790, 1799);
        Assert.Equal(2, (first - later).TotalSeconds, 0);
    }

    // The pass is bought from the store, whose callback is PurchaseUnlimited: only this test calls it.
    [Fact]
    public void UnlimitedPassCountsDownAcrossRestartsThenRunsOut()
    {
        Play.FirstLaunch(1);
        Play.Get<Ticket>("Ticket").PurchaseUnlimited();
        Play.Do("wait 2");
        Assert.Contains("Tickets: limitless", Play.Do("show"));
        Assert.StartsWith("limitless: 23:59:5", Play.Get<UnityEngine.UI.Text>("NextTicket").text);

        // A start saved ten hours ago leaves about fourteen of the 24 hours, so a second later the
        // text reads 13:59:5x.
        PlayerPrefs.SetString(Constants.UNLIMITED_TIME_KEY, DateTime.Now.AddHours(-10).ToString("O"));
        Host.Start(1);
        Play.Do("wait 1");
        Assert.StartsWith("limitless: 13:59:5", Play.Get<UnityEngine.UI.Text>("NextTicket").text);

        // Saved 23:59:58 ago, the pass has two seconds left; three seconds later IS_UNLIMITED is 0
        // and the 30-minute countdown shows.
        PlayerPrefs.SetString(Constants.UNLIMITED_TIME_KEY, DateTime.Now.AddHours(-24).AddSeconds(2).ToString("O"));
        Host.Start(1);
        Play.Do("wait 3");
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.IS_UNLIMITED));
        Assert.StartsWith("00:29:5", Play.Get<UnityEngine.UI.Text>("NextTicket").text);
    }

    [Fact]
    public void UnlimitedOfferShowsUnlessThePassIsOnAndTheTicketPanelSlidesOut()
    {
        Play.FirstLaunch(1);
        Play.Do("click TakeUnlimitedTicket");
        Assert.True(Scenes.Find("UnlimitedTicket").activeSelf);
        Play.Do("click TakeUnlimitedTicketBack");
        Assert.False(Scenes.Find("UnlimitedTicket").activeSelf);
        // With the pass on, the unlimited offer no longer opens.
        PlayerPrefs.SetInt(Constants.IS_UNLIMITED, 1);
        Play.Do("click TakeUnlimitedTicket");
        Assert.False(Scenes.Find("UnlimitedTicket").activeSelf);

        RectTransform panel = (RectTransform)Scenes.Find("TicketPanel").transform;
        // The ticket panel is still shown 0.3 seconds after the back click and gone by 0.55, left
        // 575 below.
        Play.Do("click BuyTicketBack", "wait 0.3");
        Assert.True(panel.gameObject.activeSelf);
        Play.Do("wait 0.25");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(-575f, panel.anchoredPosition.y);
    }

    [Fact]
    public void PurchasePopUpCloses()
    {
        Play.FirstLaunch(1);
        Play.Do("open IapPopUp", "click CloseIapPopUp");
        Assert.False(Scenes.Find("IapPopUp").activeSelf);
    }
}
