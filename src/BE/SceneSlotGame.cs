/*
 * Drives the slot machine screen. Button handlers forward line and bet changes to the shared
 * SlotGame in Slot, and UpdateUI mirrors its values into the Text fields. After each successful
 * spin and at each spin end, Slot.Gold is copied into the persistent BESetting.Gold and saved.
 * Auto spin and free spin keep going because Update starts another spin whenever Slot reports it
 * can spin, while callbacks such as OnSpinEnd, OnReelStop and the splash handlers show wins, play
 * sounds and re-check the bonus and ad triggers. The serializable classes below hold symbol,
 * payline, marker and per-spin result data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BE
{
	public class SceneSlotGame : MonoBehaviour {
        

        public string LeaderBoardID = "LEADERBOARD_ID";
		public SlotGame Slot;
		public Text textLine;
		public Text textBet;
		public Text textTotalBet;
		public Text textTotalWin;
		public Text textGold;
		public Text textInfo;
		public List< UnityEngine.UI.Button> userButtons;
		public GameObject paytablePanel;
		
		public GameObject ShopPanel;
		public GameObject FreeSpinBackground;
		public Text FreeSpinTotalText;
        public GameObject SpinButton;
        public GameObject StopButton;

        public bool CanShowLevelBar;
		//AUDIO
		[Space(20)]
		public AudioClip SPINEND;
		public AudioClip BIGWIN;
		public AudioClip SMALLWIN;
		public AudioClip FREESPINWIN;
		public AudioClip BUTTONCLICK;
		AudioSource audio;
		/// <summary>
		/// Escape opens the quit prompt only while this is 0. No code here changes it.
		/// </summary>
		public static int uiState = 0;
		/// <summary>
		/// Built in Start. Update calls Win.Update every frame, so Start must run before the first
		/// Update, which Unity guarantees.
		/// </summary>
		public static BENumber Win;
        public static SceneSlotGame instance=null;
        /// <summary>
        /// The rotator button shows only when the persisted game count is an exact multiple of this
        /// value, so it must be nonzero or the modulo throws.
        /// </summary>
        public int RotatorThreshold;
        public GameObject RotatorButton;
        public int CardGameThreshold;
        public GameObject CardGameButton;
        
        /// <summary>
        /// Counts successful spins for the ad schedule in OnSpinEnd. It is reset only after
        /// reaching 10.
        /// </summary>
        int spinCounterForAds;

        //update
        public GameObject UpdatesPanel;
        /// <summary>
        /// Guards ShowWinningDialog so a second call while the dialog is open is ignored.
        /// CloseWinningDialog clears it.
        /// </summary>
        bool isShowingWinning;
        [Space(20)]
        public GameObject WinningDialogBox;
        public Text WinningLabel;
        public GameObject WinningParticle;

        public GameObject AutoSpinSliderPanel;
        public Text autoSpinText;
        public Slider autoSpinSlider;
        public bool isAutoSpinOn;
        /// <summary>
        /// Number of auto spins still to start, loaded from the slider in AutoSpinPanelOkButton.
        /// </summary>
        int autoSpinCounter;
		void Awake()
		{
            // Runs in Awake so the level data exists before any Start in the scene reads it.
            GameDataExample.SetUpLevels();
			audio = GetComponent<AudioSource>();
			instance = this;
		}

		public void PlayThisSound(AudioClip clip)
		{
			audio.PlayOneShot(clip);
		}
		// Use this for initialization
		void Start ()
        {
            // Bonus buttons are evaluated once from persisted counts at scene start, and again
            // after every spin in OnSpinEnd.
            ActivateRotatorWheel();
            ActivateCardGame();
            
            
            Debug.Log(GameDataExample.GetGameCount() % RotatorThreshold);
            // An interstitial is preloaded unless the RemoveAds preference is nonzero.
            if (PlayerPrefs.GetInt("RemoveAds")==0)
            {
                UM_AdManager.LoadInterstitialAd();
            }
			

			BESetting.Gold.AddUIText(textGold);
			Win =  new BENumber( BENumber.IncType.VALUE, "#,##0", 0, 10000000000,0);
			Win.AddUIText(textTotalWin);
            autoSpinCounter = 0;
			// Persistent gold is the source at scene start. Slot then holds the working value,
			// which is copied back after spins.
			Slot.Gold = BESetting.Gold.Target();
			Win.ChangeTo(0);
			UpdateUI();
			textInfo.text = "";

		
		}
		public float GetTotalGold()
		{
			return Slot.GetGold();
		}


        

        public void closePaytable()
        {
            PlayThisSound(BUTTONCLICK);
            paytablePanel.SetActive(false);
        }

        
        // Update is called once per frame
        void Update ()
        {
            // The updates panel stays hidden while the shop is open or auto spin is running.
            UpdatesPanel.SetActive(!ShopPanel.activeInHierarchy && !isAutoSpinOn);
            if (uiState == 0)
            {
                
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    UISGMessage.Show("Quit", "Do you want to quit this program ?", MsgType.OkCancel, MessageQuitResult);
                }
            }
            
            Win.Update();
            // Auto spin and free spins are driven by polling here. Each frame that Slot.Spinable()
            // is true starts another spin, until isAutoSpinOn is cleared and the free-spin run
            // ends.
            if (isAutoSpinOn || Slot.gameResult.InFreeSpin())
            {
                if (Slot.Spinable())
                {

                    OnButtonSpin();
                }
            }
        }
        

        /// <summary>
        /// Adds to persistent gold first, then copies its target into Slot so both agree before
        /// saving.
        /// </summary>
        public void BuyCoinsPack(int shopValue)
        {
            BESetting.Gold.ChangeDelta(shopValue);
            Slot.Gold = BESetting.Gold.Target();
            BESetting.Save();
            ShopPanel.SetActive(false);
        }

        public void MessageQuitResult(int value)
        {
            // Only result 0 quits. Any other value leaves the game running.
            if (value == 0)
            {
                Application.Quit();
            }
        }

        public void OnButtonShop()
        {
            PlayThisSound(BUTTONCLICK);
            UISGShop.Show();
        }

        public void OnButtonOption()
        {
            BEAudioManager.SoundPlay(0);
            UISGOption.Show();
        }

        public void OnButtonPayTable()
        {
            BEAudioManager.SoundPlay(0);
            UISGPayTable.Show(Slot);
        }


        /// <summary>
        /// Sets the highest line value and the last BetTable index. Any clamping of out-of-range
        /// values is left to LineSet and BetSet, which the plus and minus buttons below also rely
        /// on.
        /// </summary>
        public void MaxButtonClick()
        {
            PlayThisSound(BUTTONCLICK);
            Slot.LineSet(Slot.Lines.Count);
            Slot.BetSet(Slot.BetTable.Count - 1);
            UpdateUI();
        }

        public void OnButtonMaxLine()
        {
            BEAudioManager.SoundPlay(0);
            Slot.LineSet(Slot.Lines.Count);
            UpdateUI();
        }

        public void OnButtonLines()
        {
            BEAudioManager.SoundPlay(0);
            Slot.LineSet(Slot.Line + 1);
            UpdateUI();
        }

        public void LinesPlusButton()
        {
            PlayThisSound(BUTTONCLICK);
            Slot.LineSet(Slot.Line + 1);
            UpdateUI();
        }

        public void LinesMinusButton()
        {
            PlayThisSound(BUTTONCLICK);
            Slot.LineSet(Slot.Line - 1);
            UpdateUI();
        }

        public void OnButtonBet()
        {
            BEAudioManager.SoundPlay(0);
            Slot.BetSet(Slot.Bet + 1);
            UpdateUI();
        }

        public void BetPlusButton()
        {
            PlayThisSound(BUTTONCLICK);
            Slot.BetSet(Slot.Bet + 1);
            UpdateUI();
        }

        public void BetMinusButton()
        {
            PlayThisSound(BUTTONCLICK);
            Slot.BetSet(Slot.Bet - 1);
            UpdateUI();
        }

        public void ShowWinningDialog(float wonAmount)
        {
            if(isShowingWinning == false)
            {
                WinningParticle.SetActive(true);
                FreeSpinBackground.SetActive(false);
                // Wins above 1000 play the big-win clip, and all others play the small-win clip.
                if(wonAmount > 1000)
                {
                    PlayThisSound(BIGWIN);
                }
                else
                {
                    PlayThisSound(SMALLWIN);
                }
                isShowingWinning = true;
                WinningDialogBox.SetActive(true);
                StartCoroutine(ShowingWinningDialog(wonAmount));
            }
            
        }

        /// <summary>
        /// Counts the label up at wonAmount*2 per second, so every amount takes about half a
        /// second. For 500 at 60 fps that is about 16.7 per frame, or roughly 30 frames. The loop
        /// exits once the truncated value passes wonAmount, and the exact amount is then written
        /// over any overshoot. OnSpinEnd, its caller here, only passes positive amounts.
        /// </summary>
        IEnumerator ShowingWinningDialog(float wonAmount)
        {
            float tempAmount = 0;
            while((int)tempAmount <= wonAmount)
            {
                tempAmount += (Time.deltaTime * (wonAmount * 2));
                WinningLabel.text = tempAmount.ToString("0");
                yield return null;
            }
            WinningLabel.text = wonAmount.ToString("0");
            // The dialog stays visible for 2 more seconds before it closes.
            Invoke("CloseWinningDialog", 2);
            yield return null;
        }

        void CloseWinningDialog()
        {
            WinningParticle.SetActive(false);
            // Clearing Slot.InSplashShow here tells the slot the win splash is finished.
            Slot.InSplashShow = false;
            isShowingWinning = false;
            WinningDialogBox.SetActive(false);
        }

        public void StopSpinningButton()
        {
            Slot.StopSpin();
            ChangeSpinButtonStatus(true);
        }

        public void OnButtonDouble()
        {
            BEAudioManager.SoundPlay(0);
            UIDoubleGame.Show(Slot.gameResult.GameWin);
        }

        /// <summary>
        /// Keeps exactly one of the spin and stop buttons visible.
        /// </summary>
        void ChangeSpinButtonStatus(bool status)
        {
            SpinButton.SetActive(status);
            StopButton.SetActive(!status);
        }
        
        
        public void GoldAdd(int G)
        {
            // Slot is updated first, and persistent gold is then set from Slot's total.
            Slot.AddToGold(G);
            BESetting.Gold.ChangeTo(Slot.Gold);
            BESetting.Save();
        }

        /// <summary>
        /// Takes the date part of today's default date string, the text before the first space. If
        /// it matches the stored last play date and the day's play index is already 2 or more, the
        /// button stays hidden. Otherwise it shows when the game count is a multiple of
        /// RotatorThreshold. For example, with a threshold of 10, a count of 30 shows it and 31
        /// hides it.
        /// </summary>
        void ActivateRotatorWheel()
        {
            string[] date = System.DateTime.Today.ToString().Split(' ');
            string todayDate = date[0];
            bool result = true;
            if (todayDate == GameDataExample.GetLastPlayDate())
            {
                if (GameDataExample.GetDayPlayIndex() >= 2)
                {
                    Debug.Log("Date");
                    result = false;
                    Debug.Log("Recoil From here");
                }
            }
            RotatorButton.SetActive((GameDataExample.GetGameCount() % RotatorThreshold == 0) && result);
        }
        /// <summary>
        /// Same rule as the rotator wheel, but it uses the card game's own stored date and day
        /// index and CardGameThreshold.
        /// </summary>
        void ActivateCardGame()
        {
            string[] date = System.DateTime.Today.ToString().Split(' ');
            string todayDate = date[0];
            bool result = true;
            if (todayDate == GameDataExample.GetLastCardGamePlayDate())
            {
                if (GameDataExample.GetCardGameDayPlayIndex() >= 2)
                {
                    Debug.Log("Date");
                    result = false;
                    Debug.Log("Recoil From here");
                }
            }
            CardGameButton.SetActive((GameDataExample.GetGameCount() % CardGameThreshold == 0) && result);
        }
        /// <summary>
        /// Entered from the spin button, from Update polling, from StartFreespin, from OnSpinEnd
        /// and from AutoSpinPanelOkButton. The stop button is shown before Slot.Spin() is called so
        /// a running spin can be stopped.
        /// </summary>
        public void OnButtonSpin()
        {

            
            
            Debug.Log("OnButtonSpin" + Slot.Gold);
            Debug.Log(GameDataExample.GetGameCount() % RotatorThreshold);
            PlayThisSound(BUTTONCLICK);
            BEAudioManager.SoundPlay(0);
            SlotGame.instance.InSplashShow = false;
            ChangeSpinButtonStatus(false);
			SlotReturnCode ret = Slot.Spin();
            Debug.Log("OnButtonSpinF" + Slot.Gold);
            if( ret == SlotReturnCode.OK)
			{
                // Only spins that Slot accepts add to the game count that the bonus buttons are
                // based on.
                GameDataExample.AddToGameCount(1);
                spinCounterForAds++;
				UpdateUI();
                // UpdateUI re-enables every user button, so disabling them has to come after it.
                ButtonEnable(false);
				
				// Gold is persisted right after the spin is accepted.
				BESetting.Gold.ChangeTo(Slot.Gold);
				BESetting.Save();
                Debug.Log("Yeah");
                if ((!Slot.gameResult.InFreeSpin()) && (!isAutoSpinOn))
                {
                    textInfo.text = "";
                }
                if (Slot.gameResult.InFreeSpin() == true)
                {
                    textInfo.text = "Free Spin " + Slot.gameResult.FreeSpinCount.ToString() + " of " + Slot.gameResult.FreeSpinTotalCount.ToString();
                }
                // Each auto spin shows the remaining count and then decrements it. The spin that
                // takes the counter to 0 is the last: auto-spin is switched off.
                if (isAutoSpinOn && autoSpinCounter >= 1)
                {
                    textInfo.text = "Auto spin " + autoSpinCounter;
                    autoSpinCounter--;
                    if (autoSpinCounter < 1) FalseAutospin();
                }else if (autoSpinCounter < 1)
                {
                    autoSpinCounter = 0;
                    FalseAutospin();
                }
                else
                { textInfo.text = ""; }
			}
			else if( ret == SlotReturnCode.NoGold)
			{
				ShopPanel.SetActive(true);
				ChangeSpinButtonStatus(true);
			}
		}

        void FalseAutospin()
        {
                // Clearing the flag stops Update from starting more auto spins.
                isAutoSpinOn = false;
                CancelInvoke("FalseAutospin");
        }
       
        public void OpenAutoSpinPanel()
        {
            // User buttons stay disabled while the panel is open. The Ok button re-enables them
            // when no spins are chosen, and UpdateUI does so after a spin.
            ButtonEnable(false);
            AutoSpinSliderPanel.GetComponent<Animation>().Play("SlideUp");
        }
        public void GoToHome()
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                UM_AdManager.ShowInterstitialAd();
            }
            // Loads build index 0, after an interstitial unless ads are removed.
            Application.LoadLevel(0);
        }
        public void AutoSpinPanelOkButton()
        {
            if (autoSpinSlider.value > 0)
            {
                // The slider value is truncated to an int. With 7, this first spin shows "Auto
                // spin 7", and spins continue through counters 6 to 1, for 7 spins in total.
                autoSpinCounter =(int) autoSpinSlider.value;
                isAutoSpinOn = true;
                AutoSpinSliderPanel.GetComponent<Animation>().Play("SlideDown");
                OnButtonSpin();
            }
            else
            {
                AutoSpinSliderPanel.GetComponent<Animation>().Play("SlideDown");
                ButtonEnable(true);
            }
        }
        public void OnUpdateAutospinValues()
        {
            autoSpinText.text = autoSpinSlider.value.ToString();
        }
        public void AutoSpinToggled(bool value)
        {
            BEAudioManager.SoundPlay(0);
            
        }
		/// <summary>
		/// Besides refreshing the texts and the win counter, this re-enables all user buttons.
		/// </summary>
		public void UpdateUI()
		{
			textLine.text = Slot.Line.ToString();
			textBet.text = Slot.RealBet.ToString();
			textTotalBet.text = Slot.TotalBet.ToString();
			Win.ChangeTo(Slot.gameResult.GameWin);
			ButtonEnable(true);
		}
		
		public void ButtonEnable(bool bEnable)
		{
			for( int i=0;i<userButtons.Count;i++)
			{
				userButtons[i].interactable = bEnable;
			}
		}
		
		/// <summary>
		/// Adds delta as-is, whatever its sign, to both the gold and the round's win total, then
		/// persists the gold.
		/// </summary>
		public void OnDoubleGameEnd( float delta)
		{
			Slot.Gold += delta;
			BESetting.Gold.ChangeTo( Slot.Gold);
			BESetting.Save();
			Slot.gameResult.GameWin += delta;
			Win.ChangeTo(Slot.gameResult.GameWin);
		}
		
		/// <summary>
		/// Plays the reel-stop clip once per reel stop. The value is not read.
		/// </summary>
		public void OnReelStop( int value)
		{
			PlayThisSound(SPINEND);
		}
		
		public void OnSpinEnd()
		{

            ActivateRotatorWheel();
            ActivateCardGame();
            // The counter is reset only at 10, so in each run of 10 spins the 5th shows the
            // Chartboost interstitial and the 10th loads and shows the other one.
            if (spinCounterForAds == 5)
            {
                ChartboostManager.instance.ShowInterstital_MainMenu();
                
            }
            if (spinCounterForAds == 10)
            {
                UM_AdManager.LoadInterstitialAd();
                UM_AdManager.ShowInterstitialAd();
                spinCounterForAds = 0;
                
            }

            if (Slot.gameResult.GameWin>0)
            {

                ShowWinningDialog(Slot.gameResult.GameWin);
                GameDataExample.AddToWins(1);
                // The score reported is the value stored under the "Wins" preference key.
                Social.ReportScore(PlayerPrefs.GetInt("Wins"), LeaderBoardID, success => {
                    Debug.Log("yeah");
                });
            }

            for (int i = 0; i < SlotGame.instance.GetDeck().Count; i++)
            {
                Debug.Log("ADSDAS " + SlotGame.instance.GetDeck()[i]);
            }
			UpdateUI();
			
			BESetting.Gold.ChangeTo(Slot.Gold);
			BESetting.Save();
			// After saving, the spin button returns. A free spin with a count above zero chains
			// straight into the next spin.
			ChangeSpinButtonStatus(true);
            if ((Slot.gameResult.InFreeSpin()) && (Slot.gameResult.FreeSpinCount>0))
            {
                OnButtonSpin();
            }
            else
            {
                textInfo.text = "";
           
            }
        }

        /// <summary>
        /// Shows the accumulated free-spin count and starts the next spin 2 seconds later.
        /// </summary>
        public void ShowFreeSpinWindow()
        {
            FreeSpinBackground.SetActive(true);
            FreeSpinTotalText.text = SlotGame.instance.gameResult.FreeSpinAccumCount.ToString() ;
            Invoke("StartFreespin", 2);
        }
		public void OnSplashShow( int value)
		{
			// Only value 3 shows the free-spin banner with this spin's new free-spin count and
			// schedules a spin 2 seconds later. Other values do nothing here.
			if( value == 3)
			{
				FreeSpinBackground.SetActive(true);
				FreeSpinTotalText.text = SlotGame.instance.gameResult.NewFreeSpinCount.ToString();
				Invoke("StartFreespin",2);
			}
		}

        void StartFreespin()
        {
            FreeSpinBackground.SetActive(false);
            OnButtonSpin();
        }
		public void OnSplashHide( int value)
		{
			// Splash state is reset half a second after the hide event.
			StartCoroutine( SlotSplashHide( value, 0.5f));
		}
		
		public void OnSplashEnd()
		{
            // During free spins the progress text replaces button re-enabling, so the buttons stay
            // disabled until the run ends.
            if (Slot.gameResult.InFreeSpin())
            {
                textInfo.text = "Free Spin " + Slot.gameResult.FreeSpinCount.ToString() + " of " + Slot.gameResult.FreeSpinTotalCount.ToString();
            }
            else
            {
                textInfo.text = "";
                ButtonEnable(true);
            }
		}

		/// <summary>
		/// Delays of 0.01 seconds or less skip the wait. SplashCount for this splash is cleared,
		/// SplashActive is incremented, and InSplashShow is cleared.
		/// </summary>
		public IEnumerator SlotSplashHide( int value,float fDelay)
		{
			if( fDelay >0.01f)
				yield return new WaitForSeconds( fDelay);
			Slot.SplashCount[value] =0;
			Slot.SplashActive++;
			Slot.InSplashShow = false;
		}
	}
	
	
	/// <summary>
	/// Both frequency and reward hold a fixed 10 entries.
	/// </summary>
	[System.Serializable]
	public class Symbol
	{
		public GameObject prfab; // Auto loaded
		public SymbolType type;
		public bool frequencyPerReel; // true: per reel frequency, false: overall
		public int[] frequency = new int[10];
		public int[] reward = new int[10];
		
		/// <summary>
		/// The per-reel constructor needs at least 10 comma-separated integers in _frequency, one
		/// for each entry.
		/// </summary>
		public Symbol( string _path, SymbolType _type, string _frequency, string _reward)
		{
			BaseSet( _path, _type, _reward);
			frequencyPerReel = true;
			string[] strValues = _frequency.Split(',');
			for( int i=0; i<10; i++)
				frequency[i] = int.Parse( strValues[i]);
		}
		
		/// <summary>
		/// The overall constructor copies one weight into all 10 entries.
		/// </summary>
		public Symbol( string _path, SymbolType _type, int _frequency, string _reward)
		{
			BaseSet( _path, _type, _reward);
			frequencyPerReel = false;
			for( int i=0; i<10; i++)
				frequency[i] = _frequency;
		}
		
		/// <summary>
		/// The reward string fills entries from index 0, so "0,0,5" sets reward[2] to 5 and leaves
		/// the rest at 0. More than 10 values would run past the array.
		/// </summary>
		private void BaseSet( string _path, SymbolType _type, string _reward)
		{
			type = _type;
			// Resources.Load returns null for a missing path. In that case SetPrefab stores null
			// and adds nothing to the pool.
			SetPrefab( (GameObject)Resources.Load( _path, typeof(GameObject)));
			string[] strValues = _reward.Split(',');
			for( int i=0; i<strValues.Length; i++)
				reward[i] = int.Parse( strValues[i]);
		}
		
		public bool IsWild()
		{
			// Three wild types count as wild: Wild, Wild2X and Wild3X.
			return ( type == SymbolType.Wild || type == SymbolType.Wild2X || type == SymbolType.Wild3X);
		}
		
		/// <summary>
		/// A non-null prefab is registered with the object pool with a count of 20.
		/// </summary>
		public void SetPrefab( GameObject go)
		{
			prfab = go;
			if( go != null)
				BEObjectPool.AddPoolItem( go, 20);
		}
	}
	
	[System.Serializable]
	public class Line
	{
		public int[] Slots = new int[10];
		public Color color;
		
		/// <summary>
		/// Only the first five of the 10 slot entries are set, and the rest stay 0.
		/// </summary>
		public Line( int s0, int s1, int s2, int s3, int s4, string strColor)
		{
			Slots[0] = s0;
			Slots[1] = s1;
			Slots[2] = s2;
			Slots[3] = s3;
			Slots[4] = s4;
			color = HexToColor( strColor);
		}
		
		/// <summary>
		/// Reads the first six characters as RRGGBB hex with alpha fixed at 255, so "FF8000" gives
		/// (255,128,0,255). A leading "#" would make byte.Parse throw.
		/// </summary>
		public Color HexToColor(string hex)
		{
			byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r,g,b,255);
		}
	}

	// left / right widgets to indicate match lines
	[System.Serializable]
	public class Marker
	{
		public GameObject go;
		public int index;
		public Image image;
		public Text text;
		
		/// <summary>
		/// Needs a child named "Text" with a Text component. The label shows index+1, so marker 0
		/// reads "1".
		/// </summary>
		public Marker( int _index, Line ld, GameObject _go)
		{
			index = _index;
			go = _go;
			image = go.GetComponent<Image>();
			text = go.transform.Find("Text").GetComponent<Text>();
			text.text = (index+1).ToString();
		}
	}
	
	/// <summary>
	/// One winning payline: its line, the symbol index, the match count and the gold it won.
	/// </summary>
	[System.Serializable]
	public class WinItem
	{
		public int Line;
		public int SymbolIdx;
		public int Matches;
		public float WinGold;
		
		public WinItem(int _Line, int _SymbolIdx, int _Matches, float _WinGold)
		{
			this.Line = _Line;
			this.SymbolIdx = _SymbolIdx;
			this.Matches = _Matches;
			this.WinGold = _WinGold;
		}
	}
	
	/// <summary>
	/// Hit, bet and win totals for one ID, all starting at zero.
	/// </summary>
	public class TestItem
	{
		public int ID;
		public int Hit;
		public float Bet;
		public float WinGold;
		
		public TestItem( int _ID)
		{
			ID = _ID;
			Hit = 0;
			Bet = 0;
			WinGold = 0;
		}
	}

	public class GameResult
	{
		public float GameWin;
		public float SpinWin;
		public int NewFreeSpinCount;
		
		public int FreeSpinCount;
		public int FreeSpinTotalCount;
		public float FreeSpinTotalWins;
		public int FreeSpinAccumCount;
		public float FreeSpinAccumWins;
		public List< WinItem> Wins = new List<WinItem>();
		public List< TestItem> TestSymbols = new List<TestItem>();
		public List< TestItem> TestLines = new List<TestItem>();
		public int Line;
		public float RealBet;
		public float TotalBet;

		public GameResult()	{	}
		
		/// <summary>
		/// ResetGame clears the round and all free-spin tallies. ResetSpin only clears the current
		/// spin's win, its win list and its new free spins.
		/// </summary>
		public void ResetGame()
		{
			GameWin = 0;
			ResetSpin();
			FreeSpinCount = 0;
			FreeSpinTotalCount = 0;
			FreeSpinTotalWins = 0;
			
			FreeSpinAccumCount = 0;
			FreeSpinAccumWins = 0;
		}
		
		public void ResetSpin()
		{
			SpinWin = 0;
			Wins.Clear();
			NewFreeSpinCount=0;
		}
		
		/// <summary>
		/// Once the count passes the total, the free-spin count, total and wins are cleared. The
		/// accumulated fields are cleared only by ResetGame.
		/// </summary>
		public void Spin()
		{
			if( FreeSpinCount > FreeSpinTotalCount)
			{
				FreeSpinCount = 0;
				FreeSpinTotalCount = 0;
				FreeSpinTotalWins = 0;
			}
		}
		
		/// <summary>
		/// With a total of 10, counts 0 through 10 count as in free spin and 11 does not. A total
		/// of 0 is never a free spin.
		/// </summary>
		public bool InFreeSpin()
		{
			return ( FreeSpinTotalCount!=0 && FreeSpinCount<=FreeSpinTotalCount);
		}
	}

	/// <summary>
	/// A concrete subclass so an int-carrying UnityEvent can be serialized and set up in the
	/// Inspector.
	/// </summary>
	[System.Serializable]
	public class IntEvent : UnityEvent<int> { }
}
