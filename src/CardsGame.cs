/*
 * Runs a memory card game over six UI card images. Awake picks three distinct card numbers and
 * stores them as the names of the six images, so each number sits on exactly two cards. A click
 * reads the number back from the clicked card's name, shows its face sprite loaded from Resources,
 * and pairs it with the previous click. A matching pair counts toward WinThreshold, and a mismatch
 * is turned back by a delayed Restore. Winning adds gold to the slot game, Check picks the win or
 * lose message, and OnEnable resets play each time the object is shown.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class CardsGame : MonoBehaviour
{
    /// <summary>
    /// Read as an int range with the upper end excluded, so the default 2 to 8 yields card numbers
    /// 2 through 7.
    /// </summary>
    public Vector2 CardRange = new Vector2(2, 8);
    public GameObject CardsParent;
    public UnityEngine.UI.Image[] cards;
    public Sprite OriginalCardSprite;
    public Sprite Card1Sprite;
    public Sprite Card2Sprite;
    public Sprite Card3Sprite;
    public int Card1Number;
    public int Card2Number;
    public int Card3Number;
    [SerializeField]
    private bool IsFirstSelection;
    [SerializeField]
    private GameObject FirstSelection;
    [SerializeField]
    private int FirstSelectionIndex;
    /// <summary>
    /// Counts the matched pairs in the current play; the default WinThreshold of 3 equals the three
    /// pairs that one layout holds.
    /// </summary>
    private int Successcount;
    public float Restorewait = .5f;
    private Timer timer;
    public CanvasGroup CardGroup;
    public GameObject WinMessage;
    public GameObject LoseMessage;
    public BE.SceneSlotGame slots;
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private bool Win;
    public int WinThreshold = 3;


    private void Awake()
    {
        WinMessage.SetActive(false);
        LoseMessage.SetActive(false);
        CardGroup = GetComponent<CanvasGroup>();
        slots = GameObject.Find("SlotGameScript").GetComponent<BE.SceneSlotGame>();
        timer = GetComponentInChildren<Timer>();
        CardsParent = transform.GetChild(0).gameObject;
        // The steps below index cards 0 to 5, so the parent needs at least six Image components
        // below it.
        cards = CardsParent.GetComponentsInChildren<UnityEngine.UI.Image>();
        // Each draw repeats until the three numbers differ, so the range must hold at least three
        // integers or these loops never end.
        Card1Number = ReturnRandomCard();
        do
        {
            Card2Number = ReturnRandomCard();
        } while (Card1Number == Card2Number);

        do
        {
            Card3Number = ReturnRandomCard();
        } while (Card3Number == Card2Number || Card3Number == Card1Number);

        Card1Sprite = ReturnCardFromResources(Card1Number);
        Card2Sprite = ReturnCardFromResources(Card2Number);
        Card3Sprite = ReturnCardFromResources(Card3Number);
        int[] card = new int[] { Card1Number, Card2Number, Card3Number };

        // Cards 0 to 2 get a random ordering of the three numbers, and cards 3 to 5 get another,
        // so each number appears on two cards; the third card of each group can only take the one
        // number left over.
        cards[0].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        do
        {
            cards[1].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        } while (cards[1].gameObject.name == cards[0].gameObject.name);
        do
        {
            cards[2].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        } while (cards[2].gameObject.name == cards[0].gameObject.name || cards[2].gameObject.name == cards[1].gameObject.name);

        cards[3].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        do
        {
            cards[4].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        } while (cards[4].gameObject.name == cards[3].gameObject.name);
        do
        {
            cards[5].gameObject.name = card[UnityEngine.Random.Range(0, card.Length)].ToString();
        } while (cards[5].gameObject.name == cards[3].gameObject.name || cards[5].gameObject.name == cards[4].gameObject.name);
        
    }

    /// <summary>
    /// The layout picked in Awake is kept; faces, buttons, the timer and the pairs found are reset
    /// here, and the play is recorded.
    /// </summary>
    private void OnEnable()
    {
        // Awake has already filled CardGroup, timer and cards, because Unity runs Awake before the
        // first OnEnable.
        Successcount = 0;
        Win = false;
        IsFirstSelection = false;
        GameDataExample.AddCardGamePlay();
        CardGroup.interactable = true;
        foreach (var card in cards)
        {
            card.sprite = OriginalCardSprite;
            card.gameObject.GetComponent<CanvasGroup>().interactable = true;
            card.gameObject.GetComponent<Button>().enabled = true;
        }
        timer.Restart();
    }

    public Sprite ReturnCardFromResources(int number)
    {
        // For number 5 this loads the sprite at Graphics/Cards/5 inside a Resources folder.
        var s = string.Format("Graphics/Cards/{0}", number);
        Debug.Log(s);
        return Resources.Load<Sprite>(s);
    }

    public int ReturnRandomCard()
    {
        return UnityEngine.Random.Range((int)CardRange.x, (int)CardRange.y);
    }

    private void RestoreDefaultCard(GameObject g)
    {
        g.GetComponent<UnityEngine.UI.Image>().sprite = OriginalCardSprite;
    }

    private void SetCardSprite(GameObject g, int index)
    {
        g.GetComponent<Image>().sprite = ReturnCardFromResources(index);
    }

    private void SetInteractability(GameObject g, bool b)
    {
        g.GetComponent<Button>().enabled = b;
    }

    /// <summary>
    /// Runs through Invoke after a mismatch; button still holds the second card because clicks are
    /// ignored meanwhile, and clearing FirstSelection lifts that guard.
    /// </summary>
    private void Restore()
    {
        RestoreDefaultCard(FirstSelection);
        RestoreDefaultCard(button);
        SetInteractability(FirstSelection, true);
        SetInteractability(button, true);
        FirstSelectionIndex = 0;
        FirstSelection = null;
    }

    public void WinGame()
    {
        WinMessage.SetActive(true);
        slots.GoldAdd(500);
        timer.gameObject.SetActive(false);
    }

    public void LoseGame()
    {
        LoseMessage.SetActive(true);
        // Turns off the whole card group, so no card can be clicked after a loss.
        CardGroup.interactable = false;
    }

    public void Check()
    {
        if (Win)
        {
            WinGame();
        }
        else
        {
            LoseGame();
        }
    }

    public void OkToCloseMessage()
    {
        // Hiding the object ends this play; showing it again runs OnEnable, which resets play on
        // the same layout of numbers.
        gameObject.SetActive(false);
        WinMessage.SetActive(false);
        LoseMessage.SetActive(false);
    }

    public void CardClick()
    {
        // Blocks only the wait after a mismatch, when FirstSelection is still set but
        // IsFirstSelection is false; a first pick and an open first card both pass.
        if (!IsFirstSelection && FirstSelection != null) return;
        button = EventSystem.current.currentSelectedGameObject;
        // The card's name holds its number from Awake, so for a card named 4 both the face sprite
        // and the match test use 4.
        int index = Convert.ToInt32(button.name);
        SetInteractability(button, false);
        SetCardSprite(button, index);
        if (!IsFirstSelection)
        {
            IsFirstSelection = true;
            FirstSelectionIndex = index;
            FirstSelection = button;
        }
        else
        {
            IsFirstSelection = false;
            // Matched cards keep their faces and stay disabled; only the tracking of the first
            // pick is cleared.
            if (index == FirstSelectionIndex)
            {
                Successcount++;
                FirstSelection = null;
                FirstSelectionIndex = 0;
                if (Successcount >= WinThreshold)
                {
                   Win = true;
                   WinGame();
                }
            }
            else
            {
                // On a mismatch both cards stay disabled, and other clicks are ignored, until Restore
                // runs after Restorewait, which flips them face down and enables them again.
                Invoke("Restore", Restorewait);
            }
        }
    }
}
