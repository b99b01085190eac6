/*
 * Tests of the card-matching game opened from the Slot level by its CardGameButton. Each test
 * starts the level through Play, opens the board, clicks cards by their object names, and reads
 * face-down counts, texts and saved prefs. Open returns the name of every card image, and the two
 * cards of a pair share one name, so NAME#0 and NAME#1 address the two cards of one pair. A card
 * counts as face down while its sprite is named back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CardsTests
{
    static string[] Open()
    {
        Do("click CardGameButton");
        return Cards().Select(i => i.gameObject.name).ToArray();
    }

    static Image[] Cards()
    {
        return GameObject.Find("Cards").GetComponentsInChildren<Image>();
    }

    static int FaceDown()
    {
        return Cards().Count(i => i.sprite.name == "back");
    }

    [Fact]
    public void CardGameOpensWithThreePairsFaceDown()
    {
        Start("Slot");
        string[] cards = Open();
        Assert.All(cards.GroupBy(c => c), pair => Assert.Equal(2, pair.Count()));
        Assert.Equal(3, cards.Distinct().Count());
        Assert.Equal(6, FaceDown());
        Do("wait 1");
        // One second into a round the timer reads 19, so it starts at 20 and counts down in whole
        // seconds.
        Assert.Equal("19", Text("Timer"));
    }

    [Fact]
    public void PairStaysAndMismatchTurnsBack()
    {
        Start("Slot");
        string[] cards = Open().Distinct().ToArray();
        // The fifth click comes while the mismatched cards are still showing and is not taken, so
        // four cards are up (the pair and the mismatch) and two stay down.
        Do($"click {cards[0]}#0", $"click {cards[0]}#1", $"click {cards[1]}#0", $"click {cards[2]}#0", $"click {cards[1]}#1");
        Assert.Equal(2, FaceDown());
        // After 0.6 s the mismatch turns back, leaving only the pair up, and card 1 can then be
        // clicked again.
        Do("wait 0.6");
        Assert.Equal(4, FaceDown());
        Assert.DoesNotContain("can't", Do($"click {cards[1]}#0"));
    }

    [Fact]
    public void AllPairsWinAndReopeningStartsAgain()
    {
        Start("Slot");
        string[] cards = Open().Distinct().ToArray();
        foreach (string card in cards)
            Do($"click {card}#0", $"click {card}#1");
        Assert.True(Shown("WinMessage"));
        Assert.False(Shown("Timer"));
        // The win adds 500 to the 1,000 gold that a fresh prefs file starts with, and the sum is
        // saved.
        Assert.Equal("1,500", Text("textGold"));
        Assert.Equal(1500, PlayerPrefs.GetFloat("Gold"));
        Do("click OK");
        Assert.False(Shown("CardsGame"));
        // Reopening starts a new round: after one pair is turned four cards are down again, the
        // timer is back at 20, and no win message shows.
        Do("click CardGameButton", $"click {cards[0]}#0", $"click {cards[0]}#1");
        Assert.Equal(4, FaceDown());
        Assert.Equal("20", Text("Timer"));
        Assert.False(Shown("WinMessage"));
    }

    [Fact]
    public void TimeOutLosesAndLocksTheCards()
    {
        Start("Slot");
        string[] cards = Open();
        Do("wait 20.1");
        Assert.True(Shown("LoseMessage"));
        Assert.Contains("can't be clicked", Do($"click {cards[0]}"));
    }

    [Fact]
    public void CardGameButtonKeepsToTwoPlaysADayAndTheThreshold()
    {
        string prefs = Prefs();
        Start("Slot", prefs);
        Open();
        // Two rounds, each lost on time and closed with OK, use up the day's plays, so reloading
        // with the same prefs file hides the button.
        Do("wait 21", "click OK", "click CardGameButton", "wait 21", "click OK");
        Start("Slot", prefs);
        Assert.False(Shown("CardGameButton"));

        // Yesterday's date is cut at the first space of DateTime.ToString, in the current culture.
        // Each prefs line is a name, a tab and a value.
        string yesterday = System.DateTime.Today.AddDays(-1).ToString().Split(' ')[0];
        Start("Slot", Prefs($"LastCardGamePlayDate\t{yesterday}\nCardGameDayPlayIndex\t2\n"));
        Open();
        // The first play on a new day restarts the day's count at 1, although the file says 2.
        Assert.Equal(1, GameDataExample.GetCardGameDayPlayIndex());

        // With a game count of 3 the card game gives way to the rotator button.
        Start("Slot", Prefs("GameCount\t3\n"));
        Assert.False(Shown("CardGameButton"));
        Assert.True(Shown("RotatorButton"));
    }
}
