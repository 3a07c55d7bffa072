/*
 * Builds the game's whole scene in code: one camera object carrying every game script, an inactive
 * Prefabs container holding the templates the scripts clone, and a Canvas with the HUD, market,
 * shop, settings, tutorial, dialog, ad and wheel objects. Build wires each button's onClick to a
 * script method or lambda and assigns the scripts' fields directly. Every GameObject registers
 * itself with Engine when it is constructed, so Program.Start calls Build after Engine.Clear and
 * before Engine.Load, which sends Awake only to scripts on active objects. The helpers at the end
 * create nodes, labels and buttons in one fixed child layout.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds what the Unity scene would hold: the main camera with the game's scripts, the HUD, shop,
/// settings, tutorial, dialog, market, ad and wheel objects, and the prefabs under an inactive
/// container. Each button is wired to the method the scene would call.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // All game scripts share this one object, so GetComponent on any of them reaches the
        // others, and Camera.main finds it as the first active object with a Camera.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        AudioSource audio = camera.AddComponent<AudioSource>();
        MainScript main = camera.AddComponent<MainScript>();
        ModalWindow modal = camera.AddComponent<ModalWindow>();
        MarketSimScript market = camera.AddComponent<MarketSimScript>();
        Statistics stats = camera.AddComponent<Statistics>();
        UIAnimationHelper animation = camera.AddComponent<UIAnimationHelper>();
        // One clip object serves both the job row template and MainScript.
        AudioClip buySound = new AudioClip("buy", 0.5f);

        // Prefabs: cloned by the scripts, never updated themselves.
        Transform prefabs = Node("Prefabs", null);
        // Inactive, so Engine's active lookups skip the whole subtree: the templates get no Awake,
        // Start or Update, and the host cannot click them. Clones are made without this parent, so
        // they come out active.
        prefabs.gameObject.SetActive(false);
        GameObject particle = Node("Particle", prefabs).gameObject;
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<particleAutoDestroy>();

        JobScript job;
        GameObject jobRow = MakeButton("Job", prefabs, null, out job);
        // Added after the generic MakeButton returns, because the JobScript exists only then. When
        // the row is cloned, this listener's target is remapped to the clone's own JobScript, so
        // each row raises its own income.
        jobRow.GetComponent<Button>().onClick.AddListener(job.IncreaseIncome);
        // The particle lies outside the row's hierarchy, so every cloned row keeps pointing at
        // this one shared template.
        job.particleEffect = particle;
        job.buySound = buySound;
        Node("ProgressBar", jobRow.transform).gameObject.AddComponent<Image>().fillAmount = 0;
        Node("Image", jobRow.transform).gameObject.AddComponent<Image>();

        Transform levelTab = Node("LevelTab", prefabs);
        Label("LevelDisplay", levelTab);
        // Lock holds Panel, which holds an Image and a Text, so the lock is reachable from the tab
        // by the path Lock/Panel.
        Transform lockPanel = Node("Panel", Node("Lock", levelTab));
        lockPanel.gameObject.AddComponent<Image>();
        Label("Text", lockPanel);

        shopButtonScript shopScript;
        GameObject shopButton = MakeButton("ShopButton", prefabs, null, out shopScript);
        shopButton.GetComponent<Button>().onClick.AddListener(shopScript.Press);
        shopScript.soldSprite = new Sprite("sold");
        Node("Image", shopButton.transform).gameObject.AddComponent<Image>();
        GameObject sell = Node("Sell", shopButton.transform).gameObject;
        sell.AddComponent<Image>();
        Label("Text", sell.transform).text = "Sold";
        // The Sold overlay starts hidden on the template, and clones copy that inactive flag.
        sell.SetActive(false);

        // HUD
        Transform canvas = Node("Canvas", null);
        Transform hud = Node("HUD", canvas);
        main.moneyDisplay = new[] { Label("Money", hud) };
        main.spentMoneyDisplay = Label("MoneySpent", hud);
        main.maxFacDisplay = Label("MaxFactories", hud);
        main.tokenText = Label("Tokens", hud);
        main.moneyTapButton = MakeButton("TapButton", hud, main.TapIncome);
        main.powerTapButton = MakeButton("PowerTapButton", hud, main.TapPower);
        // Starts inactive, so at first only the money tap button answers a host click.
        main.powerTapButton.SetActive(false);
        main.switchButton = MakeButton("SwitchButton", hud, main.SwitchTap);
        main.batteryFill = Node("BatteryFill", hud).gameObject.AddComponent<Image>();
        Label("Text", main.batteryFill.transform);
        // The cast holds because every GameObject's first component is a RectTransform.
        main.scrollView = (RectTransform)Node("Jobs", hud);

        // Market panel, opened by the market button.
        GameObject marketPanel = Node("Market", canvas).gameObject;
        Animator marketAnimator = marketPanel.AddComponent<Animator>();
        marketPanel.SetActive(false);
        // The lambda captures the panel and its Animator. A click activates the panel and records
        // MarketOpen as the animator's state.
        main.marketButton = MakeButton("MarketButton", hud, () => { marketPanel.SetActive(true); marketAnimator.Play("MarketOpen"); });
        // Starts non-interactable, so a host click is refused with "MarketButton is not
        // interactable".
        main.marketButton.GetComponent<Button>().interactable = false;
        market.Buttons = new GameObject[4];
        // Each pass declares its own slot variable, so the three lambdas made for Slot2 pass Slot2
        // and not the last slot. Buy, Sell and SellAll repeat in every slot, and buttons are found
        // in creation order. Once the panel is open, the host's "click Buy 3" therefore reaches
        // Slot3's Buy.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Node("Slot" + (i + 1), marketPanel.transform).gameObject;
            market.Buttons[i] = slot;
            Label("Text", slot.transform);
            Label("Text", Node("ItemCounter", slot.transform));
            MakeButton("Buy", slot.transform, () => market.BuyItem(slot));
            MakeButton("Sell", slot.transform, () => market.SellItem(slot));
            MakeButton("SellAll", slot.transform, () => market.SellAllItem(slot));
        }
        market.stopperFill = Node("Stopper", marketPanel.transform).gameObject.AddComponent<Image>();
        Label("Text", market.stopperFill.transform);
        MakeButton("SpeedUp", marketPanel.transform, () => market.SpeedUpTimer(2));
        market.changeTimer = 60;
        market.minCost = 10;
        market.maxCost = 200;
        market.particleForChange = particle;
        market.marketPlane = marketPanel;
        market.flapDisplaySound = new AudioClip("flap", 0.3f);

        // Shop: tabs flip with the factories view shown first; the level tabs are built into it.
        Transform shop = Node("Shop", canvas);
        Transform factoriesView = Node("Factories", shop);
        Transform genericView = Node("Generic", shop);
        genericView.gameObject.SetActive(false);
        // The two view tabs start non-interactable and the back tab interactable; the settings
        // tabs below use the opposite flags.
        animation.shopButtonAnimators = new[]
        {
            Tab("FactoriesTab", shop, () => animation.ShopButtonsChange(0), false),
            Tab("GenericTab", shop, () => animation.ShopButtonsChange(1), false),
            Tab("ShopBack", shop, () => animation.ShopButtonsChange(-1), true),
        };
        // Index 0 is the visible factories view and index 1 the hidden generic view.
        animation.scrollViews = new[] { factoriesView.gameObject, genericView.gameObject };
        main.shopScrollView = (RectTransform)Node("ShopScroll", factoriesView);
        // LabelOf takes each button's caption child, so these texts start as the button names.
        // Entry 3 is the market button's own caption, which is overwritten just below.
        main.tapTexts = new[]
        {
            LabelOf(MakeButton("TapUpgrade", genericView, () => main.IncreaseTap(0))),
            LabelOf(MakeButton("PowerTapUpgrade", genericView, () => main.IncreaseTap(1))),
            LabelOf(MakeButton("CapacityUpgrade", genericView, main.IncreaseCapacity)),
            LabelOf(main.marketButton),
        };
        main.tapTexts[3].text = "Market opens at level 20";
        // MainScript holds the Button component here, not its GameObject.
        main.maxFacButton = MakeButton("MaxFactories", genericView, main.IncreaseMaxFactories).GetComponent<Button>();

        // Settings: tabs start unflipped with no view shown.
        Transform settings = Node("Settings", canvas);
        Transform statsView = Node("StatsView", settings);
        Transform optionsView = Node("OptionsView", settings);
        statsView.gameObject.SetActive(false);
        optionsView.gameObject.SetActive(false);
        animation.settingButtonAnimators = new[]
        {
            Tab("StatsTab", settings, () => animation.SettingButtonsChange(0), true),
            Tab("OptionsTab", settings, () => animation.SettingButtonsChange(1), true),
            Tab("SettingsBack", settings, () => animation.SettingButtonsChange(-1), false),
        };
        animation.settingButtonContents = new[] { statsView.gameObject, optionsView.gameObject };
        main.SettingsText = Label("SettingsText", statsView);
        MakeButton("Stats", statsView, main.ShowStats);
        MakeButton("Mute", optionsView, main.Mute);
        MakeButton("Arial", optionsView, main.UseArial);
        MakeButton("DeleteSaves", optionsView, main.AskDeleteSaves);
        // The slider starts at the AudioSource's volume, and its listener writes each changed
        // value back to that same source.
        main.volumeSlider = Node("Volume", optionsView).gameObject.AddComponent<Slider>();
        main.volumeSlider.value = audio.volume;
        main.volumeSlider.onValueChanged.AddListener(volume => audio.volume = volume);

        // Tutorial panels, each closed by its own button.
        main.tutorialPanels = new GameObject[5];
        string[] tutorials =
        {
            "Welcome! Tap the big button to earn money.",
            "Spend your money on factories in the shop.",
            "Level 10: switch to power mode and tap for power.",
            "Your first factory! Click its row to upgrade it.",
            "All factory slots are full. Buy more in the Generic tab.",
        };
        // Each pass gets its own panel variable, so every Close button hides only its own
        // tutorial; all five panels start inactive.
        for (int i = 0; i < 5; i++)
        {
            GameObject panel = Node("Tutorial" + i, canvas).gameObject;
            Label("Text", panel.transform).text = tutorials[i];
            MakeButton("Close", panel.transform, () => panel.SetActive(false));
            panel.SetActive(false);
            main.tutorialPanels[i] = panel;
        }

        // The dialog
        modal.modalPanel = Node("Dialog", canvas).gameObject;
        modal.question = Label("Question", modal.modalPanel.transform);
        modal.iconImage = Node("Icon", modal.modalPanel.transform).gameObject.AddComponent<Image>();
        // Yes and No get no listener here; ModalWindow.Choice clears and sets their listeners each
        // time it opens the dialog.
        modal.yesButton = MakeButton("Yes", modal.modalPanel.transform, null).GetComponent<Button>();
        modal.noButton = MakeButton("No", modal.modalPanel.transform, null).GetComponent<Button>();
        modal.modalPanel.SetActive(false);

        // Ads
        Ads ads;
        // The Ads component sits on the button itself, so its listener can only be added once
        // MakeButton has returned it.
        GameObject adButton = MakeButton("AdButton", canvas, null, out ads);
        adButton.GetComponent<Button>().onClick.AddListener(ads.ShowAd);
        ads.zoneId = "rewardedVideo";
        ads.cooldownTime = 60;
        ads.rewardAmount = 1;
        ads.textReady = Label("Ready", adButton.transform);
        ads.textReady.text = "Watch an ad for a token";
        ads.textWaiting = Label("Waiting", adButton.transform);

        // Wheel of fortune and a turning decoration
        GameObject wheelObject = Node("Wheel", canvas).gameObject;
        SpinningWithCurve wheel = wheelObject.AddComponent<SpinningWithCurve>();
        // The three keys are sorted by time when the curve is built. With the linear Evaluate,
        // time 0.25 gives 0.4 and time 0.75 gives 0.9.
        wheel.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
        // Four ranges, each 70 wide, separated by gaps of 20.
        wheel.reward1Borders = new Vector2(10, 80);
        wheel.reward2Borders = new Vector2(100, 170);
        wheel.reward3Borders = new Vector2(190, 260);
        wheel.reward4Borders = new Vector2(280, 350);
        wheel.WheelPointerAnimator = Node("Pointer", canvas).gameObject.AddComponent<Animator>();
        wheel.wheelPointerHitAngle = 45;
        wheel.helperVector = new Vector2(0, 5);
        wheel.wheelPSound = new AudioClip("wheel", 0.2f);
        MakeButton("Spin", canvas, wheel.Spin);
        Node("Decoration", canvas).gameObject.AddComponent<RotateSprite>().rotateSpeed = 30;

        // MainScript's settings
        main.save = true;
        main.sound = true;
        main.debug = false;
        main.stats = stats;
        main.shopConfigName = "ShopConfig";
        main.eventProbability = 30;
        main.eventTimer = 60;
        main.specialFrames = new[] { new Sprite("specialFrame"), new Sprite("powerFrame") };
        main.bigButtonSprites = new[] { new Sprite("bigButtonPower"), new Sprite("bigButtonMarket") };
        main.eventImages = new[] { new Sprite("factory"), new Sprite("question"), new Sprite("event"), new Sprite("lastOnline") };
        main.lockColors = new[] { new Color(0.3f, 0.3f, 0.8f, 1) };
        main.arialText = new Font("Arial");
        main.buySound = buySound;
        main.tapSound = new AudioClip("tap", 0.1f);
        main.powerSound = new AudioClip("power", 0.1f);
        main.tapParticle = particle;
        main.shopLevelTemplate = levelTab.gameObject;
        main.shopButtonTemplate = shopButton;
        main.buttonTemplate = jobRow;
        animation.flipSound = new AudioClip("flip", 0.1f);
        // The animator goes on the existing tap button, which then carries an Image, a Button, an
        // Animator and a Text child.
        animation.tapButtonAnimator = main.moneyTapButton.AddComponent<Animator>();
        // An empty array rather than null, so looping over it does nothing.
        animation.otherButtonAnimators = new Animator[0];
    }

    /// <summary>
    /// Creates a named GameObject and returns its Transform; a null parent leaves it a root object.
    /// </summary>
    static Transform Node(string name, Transform parent)
    {
        Transform node = new GameObject(name).transform;
        node.SetParent(parent, false);
        return node;
    }

    static Text Label(string name, Transform parent)
    {
        return Node(name, parent).gameObject.AddComponent<Text>();
    }

    /// <summary>
    /// Relies on the child named Text that MakeButton creates; for a button without one, FindChild
    /// returns null.
    /// </summary>
    static Text LabelOf(GameObject button)
    {
        return button.transform.FindChild("Text").GetComponent<Text>();
    }

    // A button: Image, Button and a child "Text".
    static GameObject MakeButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject button = Node(name, parent).gameObject;
        button.AddComponent<Image>();
        Button b = button.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        Label("Text", button.transform).text = name;
        return button;
    }

    /// <summary>
    /// Adds the script after the Image and Button and hands it back through out, so the caller can
    /// wire a listener to it.
    /// </summary>
    static GameObject MakeButton<T>(string name, Transform parent, UnityAction onClick, out T script) where T : Component, new()
    {
        GameObject button = MakeButton(name, parent, onClick);
        script = button.AddComponent<T>();
        return button;
    }

    /// <summary>
    /// Returns the tab's Animator rather than the button, since the animation script stores
    /// animators.
    /// </summary>
    static Animator Tab(string name, Transform parent, UnityAction onClick, bool interactable)
    {
        GameObject tab = MakeButton(name, parent, onClick);
        tab.GetComponent<Button>().interactable = interactable;
        return tab.AddComponent<Animator>();
    }
}
