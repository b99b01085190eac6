/*
 * Tests of the Slot level's dialogs and side features: the pay table and options, the
 * double-or-nothing game after a win, the quit prompt on Escape, interstitial ads, and BENumber's
 * range and format. Each test starts the level through Play, issues player commands, and checks
 * texts, shown objects, printed markers and saved prefs.
 */
using System;
using System.IO;
using BE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class DialogTests
{
    [Fact]
    public void PayTableShowsThePaysAtTheLineBetAndOptionOpens()
    {
        Start("Slot");
        // One Bet+ click sets the line bet at which the pay table lists each symbol's pays.
        Do("click Bet+", "click PayTable");
        Assert.Contains("3 Normal: 3x 100 4x 200 5x 500\n", Text("PayTableText"));
        Do("click Close", "click Option");
        Assert.False(Shown("paytablePanel"));
        Assert.True(Shown("OptionPanel"));
    }

    [Fact]
    public void DoubleGameWinsOrLosesTheStake()
    {
        Start("Slot");
        NoScatters();
        bool won = false, lost = false;
        // Red wins or loses at random, so the test repeats up to 40 spins until it has seen both
        // outcomes.
        for (int i = 0; i < 40 && !(won && lost); i++)
        {
            Do("click SpinButton");
            // Rigging the deck after the spin click fixes the result, a 450 win at bet 1 (4,500 at
            // bet 10 in SlotTests).
            Deck(Sevens);
            Do("wait 7");
            float gold = SlotGame.instance.Gold;
            Do("click Double", "click Red");
            float delta = SlotGame.instance.Gold - gold;
            // The stake is the whole 450 win: winning adds 450 and makes GameWin 900, losing takes
            // it back and leaves 0, and the gold is saved either way.
            Assert.Equal(450, Math.Abs(delta));
            Assert.Equal(450 + delta, SlotGame.instance.gameResult.GameWin);
            Assert.Equal(SlotGame.instance.Gold, PlayerPrefs.GetFloat("Gold"));
            Assert.False(Shown("DoubleGame"));
            won |= delta > 0;
            lost |= delta < 0;
        }
        Assert.True(won && lost);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Start("Slot");
        Do("key Escape");
        Assert.Equal(("Quit", "Do you want to quit this program ?"), (Text("Title"), Text("Message")));
        // A second Escape while the box is open, then Cancel, closes it.
        Do("key Escape", "click Cancel");
        Assert.False(Shown("MessageBox"));
        Do("key Escape");
        // OK quits, and Run checks the quit flag before reading each line, so show never runs and
        // the output ends with the quit marker.
        Player.Run(new StringReader("click OK\nshow\n"));
        Assert.EndsWith("[quit]\n", Output);
    }

    [Fact]
    public void HomeShowsAnAdThenTheIntroUnlessAdsAreRemoved()
    {
        Assert.Contains("[ad] UM interstitial loaded", Start("Slot"));
        Assert.Contains("[ad] UM interstitial shown\n[level] Intro", Do("click Home"));
        // RemoveAds set to 1 in the prefs suppresses the ad both on load and on Home.
        Assert.DoesNotContain("[ad]", Start("Slot", Prefs("RemoveAds\t1\n")) + Do("click Home"));
    }

    [Fact]
    public void AdsShowAtTheFifthAndTenthSpin()
    {
        Start("Slot");
        NoScatters();
        Do("click AutoSpin", "slider autoSpinSlider 4", "click AutoSpinOK");
        Assert.DoesNotContain("[ad]", Do("wait 30"));
        // Four auto spins show no ad. Six more reach the fifth and tenth spins overall, each
        // showing one network's ad, Chartboost first.
        Do("click AutoSpin", "slider autoSpinSlider 6", "click AutoSpinOK");
        string ads = Do("wait 50");
        Assert.Equal(1, Count(ads, "[ad] Chartboost interstitial shown"));
        Assert.Equal(1, Count(ads, "[ad] UM interstitial shown"));
        Assert.True(ads.IndexOf("Chartboost") < ads.IndexOf("UM"));
    }

    [Fact]
    public void NumberKeepsWithinItsRangeAndWritesItsFormat()
    {
        // Range 0 to 5000 with format #,##0: going below 0 writes 0, and 9999 is held at 5000 and
        // written 5,000. Each Update writes the value to the added Text.
        BENumber number = new BENumber(BENumber.IncType.VALUE, "#,##0", 0, 5000, 10);
        Text text = new Text();
        number.AddUIText(text);
        number.ChangeDelta(-20);
        number.Update();
        Assert.Equal("0", text.text);
        number.ChangeTo(9999);
        number.Update();
        Assert.Equal("5,000", text.text);
    }
}
