// The host's part of the start: the two levels as their scenes would hold them, with the objects
// named after the fields they fill, and the buttons, slider and events wired to the game.
using BE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public static class Levels
{
    /// <summary>
    /// Each level is registered with an index, a name and a build function; Program picks one by
    /// name, "Slot" unless the first argument names another.
    /// </summary>
    public static void Register()
    {
        Player.Register(0, "Intro", Intro);
        Player.Register(1, "Slot", Slot);
    }

    /// <summary>
    /// Makes a named object under parent, or at the root when parent is null; with active false it
    /// starts hidden, and the engine's Activate skips it and its children until it is shown.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each call makes a fresh, active object holding only its Transform and T, so components meant
    /// to share an object, like the AudioSource beside SceneSlotGame, are added with AddComponent
    /// instead.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The click is wired before returning, so callers that only need the wiring, like the Shop,
    /// Option, PayTable and Home buttons, can drop the result.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction click)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(click);
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void Intro()
    {
        CanvasGroup logo = Add<CanvasGroup>("Logo", null);
        Obj("SceneIntro", null).AddComponent<SceneIntro>().Logo = logo;
    }

    /// <summary>
    /// Children of the canvas are woken in the order they are added, so BESetting.Gold,
    /// BEAudioManager.instance and SlotGame.instance are set before SlotGameScript and the panels
    /// wake.
    /// </summary>
    static void Slot()
    {
        GameObject canvas = Obj("Canvas", null);
        Add<BESetting>("BESetting", canvas);
        GameObject audio = Obj("BEAudioManager", canvas);
        audio.AddComponent<AudioSource>();
        // Index 0 of audioClip is the clip that BEAudioManager.SoundPlay(0) plays.
        audio.AddComponent<BEAudioManager>().audioClip = new[] { Clip("BUTTON") };
        SlotGame slot = Add<SlotGame>("SlotGame", canvas);
        GameObject script = Obj("SlotGameScript", canvas);
        script.AddComponent<AudioSource>();
        SceneSlotGame scene = script.AddComponent<SceneSlotGame>();
        scene.Slot = slot;
        scene.RotatorThreshold = 3;
        scene.CardGameThreshold = 5;
        scene.SPINEND = Clip("SPINEND");
        scene.BIGWIN = Clip("BIGWIN");
        scene.SMALLWIN = Clip("SMALLWIN");
        scene.FREESPINWIN = Clip("FREESPINWIN");
        scene.BUTTONCLICK = Clip("BUTTONCLICK");
        // SlotGame raises OnSplashEnd just before OnSpinEnd, so these handlers run in that order
        // at the end of a spin.
        slot.OnReelStop.AddListener(scene.OnReelStop);
        slot.OnSplashShow.AddListener(scene.OnSplashShow);
        slot.OnSplashHide.AddListener(scene.OnSplashHide);
        slot.OnSplashEnd.AddListener(scene.OnSplashEnd);
        slot.OnSpinEnd.AddListener(scene.OnSpinEnd);

        scene.textGold = Add<Text>("textGold", canvas);
        scene.textLine = Add<Text>("textLine", canvas);
        scene.textBet = Add<Text>("textBet", canvas);
        scene.textTotalBet = Add<Text>("textTotalBet", canvas);
        scene.textTotalWin = Add<Text>("textTotalWin", canvas);
        scene.textInfo = Add<Text>("textInfo", canvas);
        Button spin = Button("SpinButton", canvas, scene.OnButtonSpin);
        scene.SpinButton = spin.gameObject;
        scene.StopButton = Button("StopButton", canvas, scene.StopSpinningButton).gameObject;
        scene.StopButton.SetActive(false);
        scene.userButtons = new List<Button>
        {
            spin,
            Button("Lines+", canvas, scene.LinesPlusButton),
            Button("Lines-", canvas, scene.LinesMinusButton),
            Button("Bet+", canvas, scene.BetPlusButton),
            Button("Bet-", canvas, scene.BetMinusButton),
            Button("MaxLine", canvas, scene.OnButtonMaxLine),
            Button("Lines", canvas, scene.OnButtonLines),
            Button("Bet", canvas, scene.OnButtonBet),
            Button("Max", canvas, scene.MaxButtonClick),
            Button("AutoSpin", canvas, scene.OpenAutoSpinPanel),
            Button("Double", canvas, scene.OnButtonDouble),
        };
        // These four buttons stay out of userButtons, so nothing SceneSlotGame does to that list
        // touches them.
        Button("Shop", canvas, scene.OnButtonShop);
        Button("Option", canvas, scene.OnButtonOption);
        Button("PayTable", canvas, scene.OnButtonPayTable);
        Button("Home", canvas, scene.GoToHome);
        scene.UpdatesPanel = Obj("UpdatesPanel", canvas);
        scene.RotatorButton = Obj("RotatorButton", canvas);

        // Dialogs and effects start inactive; GameObject.Find skips them and anything under them,
        // such as WinningLabel, until they are shown.
        scene.WinningDialogBox = Obj("WinningDialogBox", canvas, false);
        scene.WinningLabel = Add<Text>("WinningLabel", scene.WinningDialogBox);
        scene.WinningParticle = Obj("WinningParticle", canvas, false);
        scene.FreeSpinBackground = Obj("FreeSpinBackground", canvas, false);
        scene.FreeSpinTotalText = Add<Text>("FreeSpinTotalText", scene.FreeSpinBackground);
        GameObject auto = scene.AutoSpinSliderPanel = Obj("AutoSpinSliderPanel", canvas);
        auto.AddComponent<Animation>();
        scene.autoSpinSlider = Add<Slider>("autoSpinSlider", auto);
        // The slider's new value is dropped, because OnUpdateAutospinValues takes no argument.
        scene.autoSpinSlider.onValueChanged.AddListener(value => scene.OnUpdateAutospinValues());
        scene.autoSpinText = Add<Text>("autoSpinText", auto);
        Button("AutoSpinOK", auto, scene.AutoSpinPanelOkButton);

        // The shop starts hidden; UISGShop.Show turns it on through
        // SceneSlotGame.instance.ShopPanel.
        GameObject shop = scene.ShopPanel = Obj("ShopPanel", canvas, false);
        // Each pass of the loop captures its own coins, so the three buttons buy 1000, 5000 and
        // 20000, not the last value three times.
        foreach (int coins in new[] { 1000, 5000, 20000 })
            Button("Pack" + coins, shop, () => scene.BuyCoinsPack(coins));
        Button("Close", shop, () => shop.SetActive(false));
        // The pay table, option, message and double game panels start active so that their Awake
        // can set instance and hide them. If they were created inactive, they would not wake, and
        // their static Show calls would find instance null.
        UISGPayTable paytable = Add<UISGPayTable>("paytablePanel", canvas);
        scene.paytablePanel = paytable.gameObject;
        paytable.text = Add<Text>("PayTableText", paytable.gameObject);
        Button("Close", paytable.gameObject, scene.closePaytable);
        GameObject option = Add<UISGOption>("OptionPanel", canvas).gameObject;
        Button("Close", option, () => option.SetActive(false));
        UISGMessage message = Add<UISGMessage>("MessageBox", canvas);
        message.textTitle = Add<Text>("Title", message.gameObject);
        message.textMessage = Add<Text>("Message", message.gameObject);
        Button("OK", message.gameObject, message.OnButtonOk);
        Button("Cancel", message.gameObject, message.OnButtonCancel);
        UIDoubleGame doubleGame = Add<UIDoubleGame>("DoubleGame", canvas);
        doubleGame.textStake = Add<Text>("Stake", doubleGame.gameObject);
        Button("Red", doubleGame.gameObject, doubleGame.OnButtonRed);
        Button("Black", doubleGame.gameObject, doubleGame.OnButtonBlack);

        GameObject cards = Obj("CardsGame", canvas, false);
        cards.AddComponent<CanvasGroup>();
        CardsGame game = cards.AddComponent<CardsGame>();
        GameObject parent = Obj("Cards", cards);
        // Each of the six cards gets an Image, a CanvasGroup and a Button whose click calls the
        // same CardClick, so the handler cannot tell the cards apart from its arguments.
        for (int i = 0; i < 6; i++)
        {
            Image card = Add<Image>("Card", parent);
            card.gameObject.AddComponent<CanvasGroup>();
            card.gameObject.AddComponent<Button>().onClick.AddListener(game.CardClick);
        }
        // The Timer sits under CardsGame, so it stays dormant with it; when its countdown reaches
        // zero it calls game.Check.
        Timer timer = Add<Timer>("Timer", cards);
        timer.text = timer.gameObject.AddComponent<Text>();
        timer.cardsGame = game;
        // The win and lose messages hang from the canvas, not from CardsGame, so they can show
        // while the card game is hidden.
        game.WinMessage = Obj("WinMessage", canvas, false);
        Button("OK", game.WinMessage, game.OkToCloseMessage);
        game.LoseMessage = Obj("LoseMessage", canvas, false);
        Button("OK", game.LoseMessage, game.OkToCloseMessage);
        game.OriginalCardSprite = Resources.Load<Sprite>("Graphics/Cards/back");
        // This button only activates CardsGame, and that first activation is what wakes CardsGame
        // and Timer.
        scene.CardGameButton = Button("CardGameButton", canvas, () => cards.SetActive(true)).gameObject;
    }
}
