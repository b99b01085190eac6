/*
 * Spin checks the state and the gold, takes the stake unless this is a free spin, copies line and
 * bet into gameResult and fills the deck by weighted draws. Update then stops the reels on a
 * timer, runs Evaluate once and steps through each splash kind whose count is not zero, waiting on
 * InSplashShow between them, before it clears inSpin. StopSpin only hurries the reel stops. Gold
 * here is this component's own float, changed by Spin, Evaluate and AddToGold.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace BE
{
	public enum SlotReturnCode { OK, NoGold, InSpin }
	public enum SymbolType { Normal, Wild, Wild2X, Wild3X, Scatter }

	/// <summary>
	/// The slot: symbols, 9 lines over 5 reels of 3 rows, the bet table, and each spin from its
	/// reels to its wins, free spins and splashes. A spin ends with OnSplashEnd and OnSpinEnd.
	/// </summary>
	public class SlotGame : MonoBehaviour
	{
		public static SlotGame instance;
		public float Gold;
		public List<Symbol> Symbols = new List<Symbol>();
		public List<Line> Lines = new List<Line>();
		public int Line;
		public List<float> BetTable = new List<float> { 1, 2, 5, 10, 20, 50, 100 };
		public int Bet;
		public float RealBet;
		public float TotalBet;
		public GameResult gameResult = new GameResult();
		/// <summary>
		/// Per splash kind: 0 the winning lines, 3 the new free spins.
		/// </summary>
		public int[] SplashCount = new int[4];
		public int SplashActive;
		/// <summary>
		/// Set when a splash starts but never cleared in this class; Update waits while it is true,
		/// so the next splash and the end of the spin depend on it being cleared from outside.
		/// </summary>
		public bool InSplashShow;
		public IntEvent OnReelStop = new IntEvent();
		public IntEvent OnSplashShow = new IntEvent();
		public IntEvent OnSplashHide = new IntEvent();
		public UnityEvent OnSpinEnd = new UnityEvent();
		public UnityEvent OnSplashEnd = new UnityEvent();

		const int Reels = 5;
		const int Rows = 3;
		List<int> deck = new List<int>();
		bool inSpin;
		bool freeSpin;
		float spinAge;
		int reelsStopped;
		int nextSplash = -1;
		int splashShown;

		void Awake()
		{
			instance = this;
			Symbols.Add(new Symbol("Symbols/Cherry", SymbolType.Normal, 10, "0,0,0,5,10,20"));
			Symbols.Add(new Symbol("Symbols/Bell", SymbolType.Normal, 8, "0,0,0,10,20,50"));
			Symbols.Add(new Symbol("Symbols/Bar", SymbolType.Normal, 6, "0,0,0,20,50,100"));
			Symbols.Add(new Symbol("Symbols/Seven", SymbolType.Normal, 4, "0,0,0,50,100,250"));
			Symbols.Add(new Symbol("Symbols/Wild", SymbolType.Wild, 2, "0,0,0,50,200,500"));
			Symbols.Add(new Symbol("Symbols/Wild2X", SymbolType.Wild2X, 1, "0,0,0,50,200,500"));
			Symbols.Add(new Symbol("Symbols/Wild3X", SymbolType.Wild3X, 1, "0,0,0,50,200,500"));
			Symbols.Add(new Symbol("Symbols/Scatter", SymbolType.Scatter, "2,2,2,2,2,0,0,0,0,0", "0,0,0,5,10,15"));
			Lines.Add(new Line(1, 1, 1, 1, 1, "FF0000"));
			Lines.Add(new Line(0, 0, 0, 0, 0, "00FF00"));
			Lines.Add(new Line(2, 2, 2, 2, 2, "0000FF"));
			Lines.Add(new Line(0, 1, 2, 1, 0, "FFFF00"));
			Lines.Add(new Line(2, 1, 0, 1, 2, "FF00FF"));
			Lines.Add(new Line(0, 0, 1, 2, 2, "00FFFF"));
			Lines.Add(new Line(2, 2, 1, 0, 0, "FF8000"));
			Lines.Add(new Line(1, 0, 0, 0, 1, "8000FF"));
			Lines.Add(new Line(1, 2, 2, 2, 1, "0080FF"));
			for (int i = 0; i < Reels * Rows; i++)
				deck.Add(0);
			// LineSet also runs BetSet(Bet), so TotalBet is current after either call; with 9
			// lines and bet index 0 it is 9.
			LineSet(Lines.Count);
			BetSet(0);
		}

		public float GetGold()
		{
			return Gold;
		}

		public void AddToGold(int value)
		{
			Gold += value;
		}

		public void LineSet(int value)
		{
			// Out-of-range values wrap: with 9 lines, 10 gives 1 and 0 gives 9.
			Line = value > Lines.Count ? 1 : value < 1 ? Lines.Count : value;
			BetSet(Bet);
		}

		public void BetSet(int value)
		{
			// The 7 bets wrap the same way: 7 gives 0 and -1 gives 6. Index 2 with 9 lines gives
			// RealBet 5 and TotalBet 45.
			Bet = value >= BetTable.Count ? 0 : value < 0 ? BetTable.Count - 1 : value;
			RealBet = BetTable[Bet];
			TotalBet = RealBet * Line;
		}

		/// <summary>
		/// Reel by reel, three rows each; written by Spin, read when the last reel stops.
		/// </summary>
		public List<int> GetDeck()
		{
			return deck;
		}

		public bool Spinable()
		{
			return !inSpin;
		}

		public SlotReturnCode Spin()
		{
			if (!Spinable())
				return SlotReturnCode.InSpin;
			freeSpin = gameResult.InFreeSpin();
			if (!freeSpin && Gold < TotalBet)
				return SlotReturnCode.NoGold;
			gameResult.Spin();
			if (freeSpin)
				gameResult.ResetSpin();
			else
			{
				Gold -= TotalBet;
				gameResult.ResetGame();
			}
			// Evaluate pays from these copies, so a change to lines or bet before the reels stop
			// does not alter this spin's payout.
			gameResult.Line = Line;
			gameResult.RealBet = RealBet;
			gameResult.TotalBet = TotalBet;
			for (int i = 0; i < deck.Count; i++)
				deck[i] = Draw(i / Rows);
			inSpin = true;
			spinAge = 0;
			reelsStopped = 0;
			nextSplash = -1;
			SplashActive = 0;
			return SlotReturnCode.OK;
		}

		public void StopSpin()
		{
			// Fires every remaining reel stop at once; the next Update finds all reels stopped and
			// goes straight to evaluation.
			while (inSpin && reelsStopped < Reels)
				OnReelStop.Invoke(reelsStopped++);
		}

		int Draw(int reel)
		{
			int total = 0;
			foreach (Symbol symbol in Symbols)
				total += symbol.frequency[reel];
			// Weighted pick. If the first weights are 10 and 8, a pick of 12 passes the first (12
			// - 10 = 2) and lands on index 1. A symbol with weight 0 on this reel is never picked.
			int pick = Random.Range(0, total);
			int i = 0;
			while (pick >= Symbols[i].frequency[reel])
				pick -= Symbols[i++].frequency[reel];
			return i;
		}

		void Update()
		{
			if (!inSpin)
				return;
			spinAge += Time.deltaTime;
			// Reel n stops once 1 + 0.3n seconds have passed: reel 0 at 1 s, reel 4 at 2.2 s. The
			// loop lets one long frame stop several reels.
			while (reelsStopped < Reels && spinAge >= 1 + 0.3f * reelsStopped)
				OnReelStop.Invoke(reelsStopped++);
			if (reelsStopped < Reels || InSplashShow)
				return;
			if (nextSplash < 0)
				Evaluate();
			// Kinds with a count of 0 are skipped, and only kinds 0 and 3 are set here. So 2
			// winning lines and no new free spins give a single splash, of kind 0.
			while (nextSplash < SplashCount.Length && SplashCount[nextSplash] == 0)
				nextSplash++;
			if (nextSplash < SplashCount.Length)
			{
				InSplashShow = true;
				splashShown = nextSplash++;
				OnSplashShow.Invoke(splashShown);
				Invoke("SplashHide", 1);
				return;
			}
			inSpin = false;
			OnSplashEnd.Invoke();
			OnSpinEnd.Invoke();
		}

		void SplashHide()
		{
			OnSplashHide.Invoke(splashShown);
		}

		int Cell(int line, int reel)
		{
			return deck[reel * Rows + Lines[line].Slots[reel]];
		}

		/// <summary>
		/// Line wins: the first symbol that isn't wild decides, wilds stand in for it and multiply
		/// the win; matches count from reel 0. Scatters anywhere give free spins.
		/// </summary>
		void Evaluate()
		{
			float win = 0;
			for (int l = 0; l < gameResult.Line; l++)
			{
				int idx = Cell(l, 0);
				// Scanning right to left, the last assignment is the leftmost non-wild cell; a
				// line of only wilds keeps reel 0's symbol.
				for (int r = Reels - 1; r >= 0; r--)
					if (!Symbols[Cell(l, r)].IsWild())
						idx = Cell(l, r);
				if (Symbols[idx].type == SymbolType.Scatter)
					continue;
				int matches = 0;
				int multiplier = 1;
				// Counts from reel 0 while cells equal idx or are wild. If Wild2X counts as wild,
				// then Wild2X, Cherry, Cherry, Bell gives matches 3 and multiplier 2, so the line
				// pays Cherry's reward[3] × RealBet × 2.
				for (int r = 0; r < Reels && (Cell(l, r) == idx || Symbols[Cell(l, r)].IsWild()); r++, matches++)
					multiplier *= Symbols[Cell(l, r)].type == SymbolType.Wild2X ? 2 : Symbols[Cell(l, r)].type == SymbolType.Wild3X ? 3 : 1;
				float lineWin = Symbols[idx].reward[matches] * gameResult.RealBet * multiplier;
				if (lineWin > 0)
				{
					gameResult.Wins.Add(new WinItem(l, idx, matches, lineWin));
					win += lineWin;
				}
			}
			// Scatters count over all 15 cells, whatever lines are played; 6 or more pay the same
			// as 5.
			int scatters = deck.FindAll(s => Symbols[s].type == SymbolType.Scatter).Count;
			int free = Symbols.Find(s => s.type == SymbolType.Scatter).reward[System.Math.Min(scatters, 5)];
			gameResult.SpinWin = win;
			gameResult.GameWin += win;
			Gold += win;
			if (freeSpin)
			{
				gameResult.FreeSpinTotalWins += win;
				gameResult.FreeSpinAccumWins += win;
			}
			if (free > 0)
			{
				gameResult.NewFreeSpinCount = free;
				gameResult.FreeSpinTotalCount += free;
				gameResult.FreeSpinAccumCount += free;
				if (gameResult.FreeSpinCount == 0)
					gameResult.FreeSpinCount = 1;
			}
			if (freeSpin)
				gameResult.FreeSpinCount++;
			SplashCount[0] = gameResult.Wins.Count;
			SplashCount[3] = gameResult.NewFreeSpinCount;
			nextSplash = 0;
		}
	}
}
