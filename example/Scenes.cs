// The game's five scenes, built in code as the scene files would hold them, and the build list.
// Art is a blank placeholder sprite known by its name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Positions in this list are the scene indices the code uses: Loading 0, Start 1, 1Player 2,
    /// 2Player 3, PlayerShop 4. Program loads 0, the loader is given 1, and Play1 and Play2 open 2
    /// and 3, so reordering the list changes where each of those goes.
    /// </summary>
    public static readonly (string name, Action build)[] BuildList =
    {
        ("Loading", Loading), ("Start", Start), ("1Player", OnePlayer), ("2Player", TwoPlayer), ("PlayerShop", PlayerShop)
    };

    public static void Register()
    {
        // Cleared first, so calling Register again replaces the list rather than appending a
        // second copy.
        EngineHost.Scenes.Clear();
        EngineHost.Scenes.AddRange(BuildList);
        // Assigning replaces any earlier AfterFrame handler rather than adding to it.
        EngineHost.AfterFrame = PlayDone;
    }

    /// <summary>While a bout is finished, the arm wrestler reaches "Done", as its animation's end would.</summary>
    static void PlayDone()
    {
        // All includes inactive objects. For every finished bout, Done is played again after each
        // frame for as long as isFinished stays true, not just once.
        foreach (TouchLogic touch in EngineHost.All().Select(g => g.GetComponent<TouchLogic>()).Where(t => t != null))
            if (touch.isFinished) touch.armWrestler.GetComponent<Animator>().Play("Done");
    }

    static void Loading()
    {
        var loader = Obj("SceneLoader", null).AddComponent<SceneLoader>();
        // The scene field is private, so it is set by reflection. The value 1 is the Start scene's
        // place in the build list.
        SetField(loader, "scene", 1);
        GameObject promo = Obj("Promo", null);
        promo.AddComponent<Image>().sprite = Art("PromoPanel");
        var download = promo.AddComponent<DownloadGameScirpt>();
        // The loader made above is handed to the promo in the same way.
        SetField(download, "sceneLoader", loader);
        // Btn returns the Image, so .gameObject gives the promo picture's object for myImageGO.
        download.myImageGO = Btn("PromoImage", promo.transform, download.OnClickPromotion).gameObject;
        Btn("Skip", promo.transform, download.OnClickSkip, "Skip");
    }

    static void Start()
    {
        // While a builder runs, EngineHost holds back Awake and OnEnable for every component added
        // and calls them after the builder returns. Fields assigned after AddComponent in these
        // builders are therefore already set when those methods run.
        Obj("Ads", null).AddComponent<AdsScript>();
        GameObject music = Obj("Music", null);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicScript>().efxSource = music.AddComponent<AudioSource>();
        Transform canvas = Canvas();
        // Made with a RectTransform so the cast below works. The panel is 1.26 times the screen
        // height, taller than the canvas.
        GameObject mainPanel = Obj("MainPanel", canvas, typeof(RectTransform));
        ((RectTransform)mainPanel.transform).sizeDelta = new Vector2(Screen.width, Screen.height * 1.26f);
        mainPanel.AddComponent<Image>().sprite = Art("MenuBackground");
        mainPanel.AddComponent<MainPanelUI>().canvas = canvas.GetComponent<Canvas>();
        Obj("FPS", null).AddComponent<FPSDisplay>();

        var gameConst = Obj("GameConst", null).AddComponent<GameConst>();
        gameConst.musicOnSprite = Art("MusicOn");
        gameConst.musicOffSprite = Art("MusicOff");
        // These lambdas pass build-list indices, so Play1 opens 1Player and Play2 opens 2Player.
        Btn("Play1", mainPanel.transform, () => gameConst.openScene(2), "Play1");
        Btn("Play2", mainPanel.transform, () => gameConst.openScene(3), "Play2");
        Btn("Shop", mainPanel.transform, gameConst.OpenShop, "Shop");
        gameConst.musicButton = Btn("Music", mainPanel.transform, gameConst.musicApp).GetComponent<Image>();
        Btn("More", mainPanel.transform, gameConst.moreApp, "More");
        Btn("Facebook", mainPanel.transform, gameConst.facebookApp, "Facebook");
        gameConst.isRatedPanelUI = Obj("RatePanel", canvas);
        Label("RateText", gameConst.isRatedPanelUI.transform, "Do you like the game? Rate it!");
        Btn("Rate", gameConst.isRatedPanelUI.transform, gameConst.rateApp, "Rate");
        Btn("Close", gameConst.isRatedPanelUI.transform, gameConst.closeApp, "Close");
        // Hidden before the builder returns. Build wakes only components on active objects, so the
        // rate panel's Text and Buttons get Awake only when it is first activated.
        gameConst.isRatedPanelUI.SetActive(false);
    }

    static void OnePlayer()
    {
        Transform canvas = Canvas();
        TouchLogic touch = Bout(canvas);
        var gameConst = Obj("GameConst", null).AddComponent<GameConst>();
        var opponentUI = Obj("SetOpponentUI", null).AddComponent<SetOpponentUI>();
        // TouchLogic and GameConst are linked both ways. GameConst also gets the opponent UI and
        // the play panel that Bout made.
        touch.GameConst = gameConst;
        gameConst.touchLogic = touch;
        gameConst.setOpponentUI = opponentUI;
        gameConst.playePanelUI = touch.playPanelUI;
        gameConst.tutorialPanelUI = Tutorial(canvas, gameConst);

        GameObject levelPanel = Obj("LevelPanel", canvas);
        gameConst.playerLevelPanelUI = levelPanel;
        opponentUI.playerLevelPanelAnimator = levelPanel.AddComponent<Animator>();
        opponentUI.gameConst = gameConst;
        opponentUI.CharacterName = Label("CharacterName", levelPanel.transform);
        opponentUI.headImage = Img("Head", levelPanel.transform);
        opponentUI.bodyImage = Img("Body", levelPanel.transform);
        opponentUI.backCharacter = Obj("BackCharacter", levelPanel.transform);
        opponentUI.headImageBack = Img("BackHead", opponentUI.backCharacter.transform);
        // Both locked previews carry a Text named Lock that reads LOCKED, so Show lists two Lock
        // lines.
        Label("Lock", opponentUI.backCharacter.transform, "LOCKED");
        opponentUI.bodyImageBack = Img("BackBody", opponentUI.backCharacter.transform);
        opponentUI.nextCharacter = Obj("NextCharacter", levelPanel.transform);
        opponentUI.headImageNext = Img("NextHead", opponentUI.nextCharacter.transform);
        Label("Lock", opponentUI.nextCharacter.transform, "LOCKED");
        opponentUI.bodyImageNext = Img("NextBody", opponentUI.nextCharacter.transform);
        Btn("Previous", levelPanel.transform, opponentUI.backCharacterLevel, "Previous");
        Btn("Next", levelPanel.transform, opponentUI.nextCharacterLevel, "Next");

        gameConst.strActiveSprite = Art("StrengthOn");
        gameConst.strUnactiveSprite = Art("StrengthOff");
        gameConst.strUnaviableSprite = Art("StrengthLocked");
        // i runs from 1 to 7, and each lambda captures its own i, so Strength3 calls
        // setOpponentStrength(3). Each button holds a child image, Lock1 to Lock7, with the Lock
        // sprite.
        gameConst.strengthButton = Enumerable.Range(1, 7).Select(i =>
        {
            Image button = Btn("Strength" + i, levelPanel.transform, () => gameConst.setOpponentStrength(i)).GetComponent<Image>();
            Img("Lock" + i, button.transform, "Lock");
            return button;
        }).ToArray();
        // The three opponent stat bars run from 0 to 1, and the Levels values below stay inside
        // that range.
        opponentUI.StrengthSlider = Bar("OpponentStrength", levelPanel.transform, 0, 1);
        opponentUI.EndurenceSlider = Bar("OpponentEndurence", levelPanel.transform, 0, 1);
        opponentUI.TechniqueSlider = Bar("OpponentTechnique", levelPanel.transform, 0, 1);
        opponentUI.CharacterCoinsOutfit = Label("RewardOutfit", levelPanel.transform);
        opponentUI.CharacterCoinsTraining = Label("RewardTraining", levelPanel.transform);
        // The start button calls startFight with true, while the tutorial's Go button calls it
        // with false.
        opponentUI.startButtonUI = Btn("StartButton", levelPanel.transform, () => gameConst.startFight(true), "Start").gameObject;

        opponentUI.headImageStamina = Img("StaminaHead", touch.playPanelUI.transform);
        opponentUI.bodyImageStamina = Img("StaminaBody", touch.playPanelUI.transform);
        // The stamina bar and the stamina head and body sit on the play panel that Bout made, not
        // on the level panel.
        touch.staminaSlider = Bar("Stamina", touch.playPanelUI.transform, 0, 1);

        GameObject winPanel = Obj("WinPanel", canvas);
        // Chained assignment gives opponentUI and TouchLogic the same win panel and the same two
        // coin labels.
        opponentUI.WinPanelUI = touch.WinPanelUI = winPanel;
        opponentUI.WinCharacterCoinsOutfit = touch.WinCharacterCoinsOutfit = Label("WinCoinsOutfit", winPanel.transform);
        opponentUI.WinCharacterCoinsTraining = touch.WinCharacterCoinsTraining = Label("WinCoinsTraining", winPanel.transform);
        winPanel.SetActive(false);

        GameObject topBar = Obj("TopBar", canvas);
        var coins = topBar.AddComponent<TopBarUI>();
        // GameConst and TopBarUI share the two coin labels. The back button's object is kept in
        // GameConst.
        gameConst.SkinCoins = coins.PlayerCoinsOutfit = Label("OutfitCoins", topBar.transform);
        gameConst.StrengthCoins = coins.PlayerCoinsTrain = Label("TrainCoins", topBar.transform);
        gameConst.BackButton = Btn("Back", topBar.transform, gameConst.backButton, "Back").gameObject;
        gameConst.topBarPanelUI = topBar;
        gameConst.AdsContainerUI = Obj("AdsContainer", canvas);

        GameObject opponents = Obj("Opponents", null);
        // A name's position is the opponent index o, from 0 for Bob to 7 for Goliath, and it
        // raises every stat and reward below.
        string[] names = { "Bob", "Ivan", "Carlos", "Hans", "Kenji", "Omar", "Viktor", "Goliath" };
        opponentUI.Opponents = names.Select((name, o) =>
        {
            var c = Obj(name, opponents.transform).AddComponent<Character>();
            c.Name = name;
            // Each stat has one value per level l from 0 to 6. Bob at level 0 has strength 0.05,
            // endurance 0.2 and technique 0.1. Goliath at level 6 has 0.05+0.12+0.21=0.38,
            // 0.2+0.3+0.35=0.85 and 0.1+0.3+0.35=0.75.
            c.Strength = Levels(l => 0.05f + 0.02f * l + 0.03f * o);
            c.Endurence = Levels(l => 0.2f + 0.05f * l + 0.05f * o);
            c.Technique = Levels(l => 0.1f + 0.05f * l + 0.05f * o);
            // StrengthValue is the same array as Strength, not a copy, so an element written
            // through either one is seen through both.
            c.StrengthValue = c.Strength;
            // Rewards also rise per level: Bob at level 0 pays 10 outfit and 5 training coins,
            // while Goliath at level 6 pays 10+30+70=110 and 5+30+35=70.
            c.DefeatCoinsOutfit = Enumerable.Range(0, 7).Select(l => 10 + 5 * l + 10 * o).ToArray();
            c.DefeatCoinsTraining = Enumerable.Range(0, 7).Select(l => 5 + 5 * l + 5 * o).ToArray();
            // Sprite names are the opponent's name plus Head or Body, for example BobHead.
            c.Head = Art(name + "Head");
            c.Body = Art(name + "Body");
            return c;
        }).ToArray();
        // Both sprite arrays follow the order of Opponents, so one index picks both a character
        // and its art.
        opponentUI.headSprites = opponentUI.Opponents.Select(c => c.Head).ToArray();
        opponentUI.bodySprites = opponentUI.Opponents.Select(c => c.Body).ToArray();
        // The opponents' root is hidden before Build wakes anything, so their Character components
        // get no Awake at load.
        opponents.SetActive(false);
    }

    /// <summary>
    /// The two-player scene has only the bout and the tutorial. GameConst gets no opponent UI,
    /// level panel, top bar or coin labels, so those fields stay unset here.
    /// </summary>
    static void TwoPlayer()
    {
        Transform canvas = Canvas();
        TouchLogic touch = Bout(canvas);
        var gameConst = Obj("GameConst", null).AddComponent<GameConst>();
        touch.GameConst = gameConst;
        gameConst.touchLogic = touch;
        gameConst.playePanelUI = touch.playPanelUI;
        gameConst.tutorialPanelUI = Tutorial(canvas, gameConst);
    }

    /// <summary>
    /// TouchLogic and the bout's panels. Built before GameConst, so TouchLogic's Start, which finds
    /// the animators, runs before GameConst's Start starts the bout.
    /// </summary>
    static TouchLogic Bout(Transform canvas)
    {
        var touch = Obj("TouchLogic", null).AddComponent<TouchLogic>();
        // Animator is passed as a component type, so the arm wrestler, the camera and the play
        // panel each carry one from creation.
        touch.armWrestler = Obj("ArmWrestler", null, typeof(Animator));
        touch.camera = Obj("Camera", null, typeof(Animator));
        touch.playPanelUI = Obj("PlayPanel", canvas, typeof(Animator));
        Transform panel = touch.playPanelUI.transform;
        // Both counters start at 0.0, and both swipe bars below run from -6 to 6.
        touch.redCountUI = Label("RedCount", panel, "0.0");
        touch.blueCountUI = Label("BlueCount", panel, "0.0");
        touch.sliderLeft = Bar("SliderLeft", panel, -6, 6);
        touch.sliderRight = Bar("SliderRight", panel, -6, 6);
        touch.slidePlayerHelperRedUI = Obj("HelperRed", panel);
        Label("HelperRedText", touch.slidePlayerHelperRedUI.transform, "SWIPE!");
        touch.slidePlayerHelperBlueUI = Obj("HelperBlue", panel);
        Label("HelperBlueText", touch.slidePlayerHelperBlueUI.transform, "SWIPE!");
        touch.countPanelUI = Obj("CountPanel", panel);
        // Count sits inside the CountCircle image, while Count2 hangs straight under the count
        // panel.
        touch.countOnePlayerTextUI = Label("Count", Img("CountImage", touch.countPanelUI.transform, "CountCircle").transform);
        touch.countSecPlayerTextUI = Label("Count2", touch.countPanelUI.transform);
        // The countdown clip is only a named AudioClip.
        touch.audio321go = new AudioClip { name = "321go" };
        touch.finishedUI = Obj("Finished", panel);
        touch.redFinishedTextUI = Label("RedResult", touch.finishedUI.transform);
        touch.blueFinishedTextUI = Label("BlueResult", touch.finishedUI.transform);
        Btn("Replay", touch.finishedUI.transform, touch.replayLevel, "Replay");
        // This is a lambda because touch.GameConst is still unset here. Each scene assigns it
        // after Bout returns, and the lambda reads it at click time.
        Btn("Menu", touch.finishedUI.transform, () => touch.GameConst.backButton(), "Menu");
        // PlayPanel is hidden along with its parts, so showing it later still leaves the helpers,
        // count panel and results hidden until each one is shown.
        foreach (GameObject hidden in new[] { touch.slidePlayerHelperRedUI, touch.slidePlayerHelperBlueUI, touch.countPanelUI, touch.finishedUI, touch.playPanelUI })
            hidden.SetActive(false);
        return touch;
    }

    static GameObject Tutorial(Transform canvas, GameConst gameConst)
    {
        GameObject tutorial = Obj("Tutorial", canvas);
        Label("TutorialText", tutorial.transform, "Swipe fast across your half of the screen!");
        Btn("Go", tutorial.transform, () => gameConst.startFight(false), "Go");
        tutorial.SetActive(false);
        return tutorial;
    }

    static void PlayerShop()
    {
        // The shop scene's GameConst gets no fields and is made before the canvas.
        Obj("GameConst", null).AddComponent<GameConst>();
        Transform canvas = Canvas();
        GameObject topBar = Obj("TopBar", canvas);
        var coins = topBar.AddComponent<TopBarUI>();
        coins.PlayerCoinsOutfit = Label("OutfitCoins", topBar.transform);
        coins.PlayerCoinsTrain = Label("TrainCoins", topBar.transform);

        var character = Obj("PlayerCharacter", canvas).AddComponent<PlayerCharacter>();
        character.PlayerSkinUI = Img("PlayerSkin", character.transform, "Body");
        // Each layer is an image named Player plus the given name, with no sprite, holding a
        // Detail child. For example, Layer("Shirt") gives PlayerShirt with ShirtDetail.
        Image Layer(string name)
        {
            Image layer = Img("Player" + name, character.transform);
            Img(name + "Detail", layer.transform);
            return layer;
        }
        character.PlayerShirtUI = Layer("Shirt");
        character.PlayerHairUI = Layer("Hair");
        character.PlayerBeardUI = Layer("Beard");
        character.PlayerGlassesUI = Layer("Glasses");

        GameObject panel = Obj("ShopPanel", canvas);
        var shop = panel.AddComponent<PlayerShop>();
        shop.ShopAnimator = panel.AddComponent<Animator>();
        shop.ColorSpriteItem = Art("ColorSwatch");
        shop.ShopItemPickerContent = Obj("ShopItemPickerContent", panel.transform).transform;
        // A single Item sits under the picker content and is hidden before the builder returns, so
        // it gets no Awake at load. Its Button calls OnClickItem on the item's own ShopItem.
        GameObject item = Obj("Item", shop.ShopItemPickerContent);
        var shopItem = item.AddComponent<ShopItem>();
        // The Button is added directly, not through Btn, so the Item object has no Image of its
        // own.
        item.AddComponent<Button>().onClick.AddListener(shopItem.OnClickItem);
        shopItem.ItemImage = Img("ItemImage", item.transform);
        shopItem.ItemPriceText = Label("ItemPriceText", Img("PriceBadge", item.transform, "Coin").transform);
        shopItem.ItemPicked = Img("ItemPicked", item.transform, "PickedFrame").gameObject;
        item.SetActive(false);

        shop.ShopItemPickerColorContent = Obj("ShopItemPickerColorContent", panel.transform).transform;
        GameObject color = Img("Color", shop.ShopItemPickerColorContent, "ColorSwatch").gameObject;
        // The colour swatch gets an ItemPicked whose Picked points to its frame, and it is hidden
        // like the item.
        color.AddComponent<ItemPicked>().Picked = Img("Picked", color.transform, "PickedFrame").gameObject;
        color.SetActive(false);

        shop.ShopItemsButtons = Obj("ShopItemsButtons", panel.transform).transform;
        string[] tabs = { "SkinTab", "HairTab", "BeardTab", "GlassesTab", "ShirtTab" };
        for (int i = 0; i < tabs.Length; i++)
        {
            // view copies i because a for loop shares one i across all iterations. Capturing i
            // itself would make every tab call SetViewItemsOnClick(5).
            int view = i;
            Img(tabs[i] + "Icon", Btn(tabs[i], shop.ShopItemsButtons, () => shop.SetViewItemsOnClick(view), "Tab").transform, tabs[i]);
        }

        // Btn returns the Image, so the Button is fetched from it. Its click runs
        // BuyButtonOnClick, and SelectText becomes its child.
        shop.SelectButton = Btn("SelectButton", canvas, shop.BuyButtonOnClick, "Select").GetComponent<Button>();
        Label("SelectText", shop.SelectButton.transform);
        shop.BuyButtonPriceText = Label("BuyButtonPrice", Img("PriceIcon", shop.SelectButton.transform, "Coin").transform);
        Btn("InfoButton", canvas, shop.ShowInfo, "Info");
        shop.InfoGamObject = Obj("Info", canvas);
        Label("InfoText", shop.InfoGamObject.transform, "Win bouts to earn coins, then exchange them for outfits.");
        Btn("InfoClose", shop.InfoGamObject.transform, shop.HideInfo, "Close");
        shop.InfoGamObject.SetActive(false);
        // The +30 labels are children of the Facebook and Instagram buttons, and the shop keeps
        // the labels' objects.
        shop.FacebookCoinsExtra = Label("FacebookBonus", Btn("Facebook", canvas, shop.OnFacebookClick, "Facebook").transform, "+30").gameObject;
        shop.InstagramCoinsExtras = Label("InstagramBonus", Btn("Instagram", canvas, shop.OnInstagramClick, "Instagram").transform, "+30").gameObject;
        Btn("AddMoney", canvas, shop.AddMoney, "AddMoney");
        Btn("AddCoins", canvas, shop.AddCoins, "AddCoins");
    }

    /// <summary>
    /// Seven values, one for each level from 0 to 6.
    /// </summary>
    static float[] Levels(Func<int, float> level) => Enumerable.Range(0, 7).Select(level).ToArray();

    static Transform Canvas()
    {
        // Each scene builds its own canvas, sized to the screen. The RectTransform is requested at
        // creation so the cast below works.
        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var obj = new GameObject(name, components);
        // Passing false keeps the new object's local values under its parent. A null parent leaves
        // the object a root of the scene.
        obj.transform.SetParent(parent, false);
        return obj;
    }

    /// <summary>
    /// Art(null) gives no sprite, so images made without a sprite name stay blank and Show skips
    /// them.
    /// </summary>
    static Sprite Art(string name) => name == null ? null : new Sprite { name = name };

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, Transform parent, string sprite = null)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        image.sprite = Art(sprite);
        return image;
    }

    /// <summary>
    /// Returns the Image, not the Button. Callers use .gameObject or GetComponent&lt;Button&gt;()
    /// when they need more.
    /// </summary>
    static Image Btn(string name, Transform parent, Action onClick, string sprite = null)
    {
        Image image = Img(name, parent, sprite);
        image.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
        return image;
    }

    /// <summary>
    /// Only the range is set, so value keeps the Slider's default.
    /// </summary>
    static Slider Bar(string name, Transform parent, float min, float max)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>Sets a private [SerializeField] field, as the engine does when it loads a scene.</summary>
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
