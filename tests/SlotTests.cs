/*
 * Tests of the Intro level and of the slot machine in the Slot level, driven through Play: the bet
 * and line buttons, spins with gold taken and paid, stopping, auto and free spins, wild and
 * scatter rules, and the shop when gold runs short. Reels are rigged with Deck right after the
 * spin click. Each reel stop prints one SPINEND sound, so a spin prints five. A fresh prefs file
 * gives 1,000 gold with nine lines at bet 1, so a spin costs 9.
 */
using BE;
using UnityEngine;
using Xunit;
using static Play;

public class SlotTests
{
    [Fact]
    public void IntroHidesTheLogoThenFadesItInThenAsksForTheLobby()
    {
        Start("Intro");
        CanvasGroup logo = GameObject.Find("Logo").GetComponent<CanvasGroup>();
        // At 0.9 s the logo is still hidden, at 2.0 s it is partway faded in, and by 3.1 s the
        // Lobby loads.
        Do("wait 0.9");
        Assert.Equal(0, logo.alpha);
        Do("wait 1.1");
        Assert.InRange(logo.alpha, 0.1f, 0.9f);
        Assert.Contains("[level] Lobby", Do("wait 1.1"));
    }

    [Fact]
    public void ButtonThatCantBeClickedIsRefused()
    {
        Start("Slot");
        // The open auto spin dialog blocks Bet+, so the click is refused and the bet stays 1.
        Do("click AutoSpin");
        Assert.Contains("Bet+ can't be clicked", Do("click Bet+"));
        Assert.Equal("1", Text("textBet"));
    }

    [Fact]
    public void SpinTakesTheBetStopsTheReelsAndPaysTheWin()
    {
        string prefs = Prefs();
        Start("Slot", prefs);
        // Three Bet+ clicks make the bet 10, so at nine lines the spin takes 90, leaving 910 of
        // 1,000.
        Do("click Bet+", "click Bet+", "click Bet+", "click SpinButton");
        Assert.Equal("910", Text("textGold"));
        Deck(Sevens);
        string spin = Do("wait 4.5");
        Assert.Equal(5, Count(spin, "[sound] SPINEND"));
        Assert.Contains("[sound] BIGWIN", spin);
        Assert.Contains("[score] 1 LEADERBOARD_ID", spin);
        Assert.Equal("4,500", Text("textTotalWin"));
        // The 4,500 win lands on 910, giving 5,410.
        Assert.Equal("5,410", Text("textGold"));
        Assert.Equal("4500", Text("WinningLabel"));
        Do("wait 2");
        Assert.False(Shown("WinningDialogBox"));

        // Reloading with the same prefs file shows that the gold, game count and win count were
        // saved.
        Start("Slot", prefs);
        Assert.Equal("5,410", Text("textGold"));
        Assert.Equal(1, GameDataExample.GetGameCount());
        Assert.Equal(1, PlayerPrefs.GetInt("Wins"));
    }

    [Fact]
    public void StopStopsEveryReelAtOnce()
    {
        Start("Slot");
        Do("click SpinButton", "wait 0.1");
        // Stop, clicked 0.1 s into the spin, ends all five reels at once, and the spin button
        // comes back.
        Assert.Equal(5, Count(Do("click StopButton"), "[sound] SPINEND"));
        Assert.True(Shown("SpinButton"));
    }

    [Fact]
    public void LinesAndBetFollowTheButtonsAndWrapRound()
    {
        Start("Slot");
        Assert.Contains("[sound] BUTTONCLICK", Do("click Bet+", "click Bet+", "click Bet+", "click Lines-", "click Lines-"));
        // From bet 1, three Bet+ clicks give 10; from nine lines, two Lines- clicks give 7; the
        // total is 70.
        Assert.Equal(("7", "10", "70"), (Text("textLine"), Text("textBet"), Text("textTotalBet")));
        Do("click Max");
        Assert.Equal(("9", "100", "900"), (Text("textLine"), Text("textBet"), Text("textTotalBet")));
        Do("click Bet+", "click Lines+");
        // Bet+ at 100 and Lines+ at 9 wrap to 1, and Bet- and Lines- at 1 wrap back to 100 and 9.
        Assert.Equal(("1", "1", "1"), (Text("textLine"), Text("textBet"), Text("textTotalBet")));
        Do("click Bet-", "click Lines-");
        Assert.Equal(("9", "100", "900"), (Text("textLine"), Text("textBet"), Text("textTotalBet")));
        Do("click Lines-");
        // From 8 lines, MaxLine sets 9 and plays the BUTTON sound, not BUTTONCLICK.
        Assert.Contains("[sound] BUTTON\n", Do("click MaxLine"));
        Assert.Equal("9", Text("textLine"));
    }

    [Fact]
    public void SpinWithoutGoldOpensTheShopAndAPackPaysForTheNext()
    {
        // Gold 5 is short of the 9-gold spin, so the shop opens and nothing is charged or counted.
        // The 1,000 pack brings gold to 1,005, and the next spin leaves 996.
        Start("Slot", Prefs("Gold\t5\n"));
        Do("click SpinButton");
        Assert.True(Shown("ShopPanel"));
        Assert.Equal(5, SlotGame.instance.Gold);
        Assert.Equal(0, GameDataExample.GetGameCount());
        Do("click Pack1000");
        Assert.False(Shown("ShopPanel"));
        Assert.Equal("1,005", Text("textGold"));
        Assert.Equal(1005, PlayerPrefs.GetFloat("Gold"));
        Do("click SpinButton");
        Assert.Equal("996", Text("textGold"));
    }

    [Fact]
    public void ThreeScattersGiveFreeSpinsThatRunByThemselves()
    {
        Start("Slot");
        NoScatters();
        Do("click SpinButton");
        Deck("000111777222333");
        Do("wait 2.5");
        Assert.Equal("5", Text("FreeSpinTotalText"));
        Do("wait 1.5");
        Assert.Equal("Free Spin 1 of 5", Text("textInfo"));
        // The rigged deck awards five free spins, which run by themselves: 25 reel stops in all.
        // Gold ends at 991 plus what they won, and the info line clears.
        string run = Do("wait 40");
        Assert.Equal(25, Count(run, "[sound] SPINEND"));
        Assert.Equal(991 + SlotGame.instance.gameResult.FreeSpinAccumWins, SlotGame.instance.Gold);
        Assert.False(SlotGame.instance.gameResult.InFreeSpin());
        Assert.Equal("", Text("textInfo"));
    }

    [Fact]
    public void AutoSpinRunsTheSliderCount()
    {
        Start("Slot");
        NoScatters();
        Do("click AutoSpin", "slider autoSpinSlider 3", "click AutoSpinOK");
        Assert.Equal("Auto spin 3", Text("textInfo"));
        // Three auto spins make fifteen reel stops and three counted games. A slider of 0 starts
        // none and leaves Bet+ clickable.
        Assert.Equal(15, Count(Do("wait 30"), "[sound] SPINEND"));
        Assert.Equal(3, GameDataExample.GetGameCount());
        Do("click AutoSpin", "slider autoSpinSlider 0", "click AutoSpinOK");
        Assert.DoesNotContain("SPINEND", Do("wait 5"));
        Assert.DoesNotContain("can't", Do("click Bet+"));
    }

    [Fact]
    public void WildsStandInAndMultiplyTheLine()
    {
        Start("Slot");
        Do("click SpinButton");
        Deck("151202363202313");
        Do("wait 2.5");
        WinItem win = Assert.Single(SlotGame.instance.gameResult.Wins);
        Assert.Equal((0, 0, 4, 60f), (win.Line, win.SymbolIdx, win.Matches, win.WinGold));
    }

    [Fact]
    public void ScatterNeverPaysOnALine()
    {
        Start("Slot");
        Do("click SpinButton");
        Deck("141272373272303");
        Do("wait 2.5");
        // The rigged deck yields no line win, only five new free spins.
        Assert.Empty(SlotGame.instance.gameResult.Wins);
        Assert.Equal(5, SlotGame.instance.gameResult.NewFreeSpinCount);
    }

    [Fact]
    public void SpinIsRefusedWhileTheReelsTurn()
    {
        Start("Slot");
        Do("click SpinButton");
        // A second Spin while the reels turn returns InSpin and takes no more gold than the first
        // 9.
        Assert.Equal(SlotReturnCode.InSpin, SlotGame.instance.Spin());
        Assert.Equal(991, SlotGame.instance.Gold);
    }
}
