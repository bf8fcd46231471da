/*
 * Builds each scene's objects in code when Host's sceneLoaded hook calls Build with the build
 * index. Every object goes through Make, which gives it a RectTransform, parents it and records it
 * in a list. All and Find search that list by name, newest last, and Host finds its command
 * targets the same way. Splash, Menu and Game create the components, set the public fields the
 * scripts read, and wire buttons and sliders to their handlers. Menu and Game share the sound
 * setup, a PersistentData object, the settings panel and the car data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that a Unity scene file would hold: scene 0 (splash), 1 (menu) and 2 (game)
/// built in code, with their fields wired. Art is blank: sprites and clips are names only.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Grows across scenes; Build prunes destroyed entries, while objects kept with
    /// DontDestroyOnLoad stay listed.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// In the order of Enums.Languages, so flag sprite i matches language index i.
    /// </summary>
    static readonly string[] languages = { "English", "Turkish", "Spanish", "German", "Italian", "French" };

    /// <summary>Every object of the scenes that is still alive, in the order it was made.</summary>
    public static IEnumerable<GameObject> All => made.Where(o => o);

    /// <summary>The newest live object of that name, shown or hidden.</summary>
    public static GameObject Find(string name) =>
        All.LastOrDefault(o => o.name == name) ?? throw new KeyNotFoundException("no " + name + " in this scene");

    public static void Build(int index)
    {
        // Dropping destroyed objects first keeps the list from growing with every load.
        made.RemoveAll(o => !o);
        if (index == 0)
        {
            Splash();
        }
        else if (index == 1)
        {
            Menu();
        }
        else if (index == 2)
        {
            Game();
        }
    }

    static void Splash()
    {
        Transform canvas = Make("Canvas", null).transform;
        SplashScreen splash = Add<SplashScreen>("SplashScreen", canvas);
        splash.endNeutrino = 400f;
        splash.rectNeutrinoSpec = Rect("NeutrinoSpec", canvas);
        splash.rectNeutrinoLogo = Rect("NeutrinoLogo", canvas);
        splash.rectNeutrinoLogo.gameObject.AddComponent<Image>();
        // The PS logo and the loading bar start hidden, with the bar empty at fillAmount 0.
        splash.psLogo = Hidden(Label("PsLogo", canvas, "PS").gameObject);
        splash.loading = Hidden(Make("Loading", canvas));
        splash.loadingImg = splash.loading.AddComponent<Image>();
        splash.loadingImg.fillAmount = 0f;
    }

    static void Menu()
    {
        Sound();
        // Each menu or game load makes another PersistentData. Its Awake keeps the first one made
        // and destroys later copies, so the saved progress is read once.
        Make("PersistentData", null).AddComponent<PersistentData>();
        Transform canvas = Make("Canvas", null).transform;

        UIManager ui = Add<UIManager>("UIManager", canvas);
        ui.moneyText = Label("Money", canvas);
        ui.ticketText = Label("Tickets", canvas);
        ui.mainButtons = new[] { Rect("GameModesButton", canvas, false), Rect("GarageButton", canvas, false) };
        ui.garageBuy = Make("GarageBuy", canvas);
        ui.levelSelectIndustrial = Hidden(Make("LevelSelectIndustrial", canvas));
        ui.loading = Hidden(Make("Loading", canvas));
        // The purchase pop-up starts hidden; its text and close button are its children, so they
        // show with it.
        ui.iapPopUp = Hidden(Make("IapPopUp", canvas));
        ui.iapPopText = Label("IapPopText", ui.iapPopUp.transform, "Purchase complete");
        Press("CloseIapPopUp", ui.iapPopUp.transform, ui.CloseIapPopUp);

        Settings settings = Add<Settings>("Settings", canvas);
        // Settings' handlers drive the shared panel, and the panel's sliders, texts and flags go
        // back into UIManager's fields through out parameters.
        SettingsPanel(canvas, settings.MusicSound, settings.FxSound, settings.Control, settings.GraphicQuality, settings.Language,
            out ui.musicSlider, out ui.fxSlider, out ui.configTexts, out ui.languageFlags, out ui.languageFlag);

        Add<Garage>("Garage", canvas).carData = Cars();

        // Ticket before TimedRewards: its Start sets the pass's timer before the rewards start it
        // ticking.
        ui.ticketPanel = Rect("TicketPanel", canvas);
        GameObject ticketObject = Make("Ticket", canvas);
        Ticket ticket = ticketObject.AddComponent<Ticket>();
        ticketObject.AddComponent<TimedRewards>().maxTime = 1800f;
        ticket.unlimitedTicketObj = Hidden(Label("UnlimitedTicket", canvas, "24 hours of unlimited tickets").gameObject);
        Press("TakeUnlimitedTicketBack", ticket.unlimitedTicketObj.transform, ticket.TakeUnlimitedTicketBack);
        ui.nextTicketText = Label("NextTicket", ui.ticketPanel);
        ui.takeTicketButton = Press("TakeTicket", ui.ticketPanel, ticket.TakeTicket);
        Press("TakeUnlimitedTicket", ui.ticketPanel, ticket.TakeUnlimitedTicket);
        Press("BuyTicketBack", ui.ticketPanel, ticket.BuyTicketBack);

        // StarterPack wires its own button to ButtonClick.
        ui.starterPackPanel = Rect("StarterPackPanel", canvas, false, 0f, -600f);
        GameObject starterButton = Make("StarterPack", canvas);
        // Added before StarterPack, whose Awake runs inside AddComponent, so the button already
        // exists when StarterPack starts.
        starterButton.AddComponent<Button>();
        StarterPack starter = starterButton.AddComponent<StarterPack>();
        starter.maxTime = 7200f;
        Label("StarterPackTime", starterButton.transform);
        Press("StarterBack", ui.starterPackPanel, starter.StarterBack);

        RemoteControlMenu shop = Add<RemoteControlMenu>("Shop", canvas);
        shop.uiParents = Enumerable.Range(1, 5).Select(i => Make("Slot" + i, canvas).transform).ToArray();
        shop.bestValueObject = Make("BestValue", canvas);
        shop.mostPopularObject = Make("MostPopular", canvas);
        shop.bestValue = 2;
        shop.mostPopular = 3;

        // Gets its own Canvas component besides the RectTransform that Make adds.
        GameObject tourObject = Make("Tutorial", canvas, typeof(Canvas));
        TutorialMenu tour = tourObject.AddComponent<TutorialMenu>();
        tour.menRect = Rect("Guide", tourObject.transform, true, 600f);
        tour.menText = Label("GuideText", tour.menRect);
        tour.touchToContinue = Label("TouchToContinue", tourObject.transform, "Touch to continue");
        Hidden(tour.touchToContinue.gameObject);
        tour.backgroundImage = Rect("Background", tourObject.transform);
        tour.rectPositions = new[] { Rect("SpotGarage", canvas, true, 300f, -200f), Rect("SpotBuy", canvas, true, 250f, 150f), Rect("SpotPlay", canvas, true, 0f, -250f) };
        tour.outerMasks = Enumerable.Range(0, 4).Select(i => Hidden(Make("OuterMask" + i, tourObject.transform))).ToArray();
        tour.mask = Make("Mask", tourObject.transform);
        tour.mask.AddComponent<ToJ.Mask>();
        // The mask starts at zero scale, so it is invisible until something scales it up.
        tour.mask.transform.localScale = Vector3.zero;
        // The tutorial is active only while PlayerPrefs has no "tutorial_menu" key; once that key
        // is set, later menu loads leave it inactive.
        tourObject.SetActive(!PlayerPrefs.HasKey("tutorial_menu"));

        Text touch = Label("TouchToStart", canvas, "Touch to start");
        // Starts fully transparent, with StartAnim on the same object.
        touch.color = new Color(1f, 1f, 1f, 0f);
        touch.gameObject.AddComponent<StartAnim>();
        ui.touchToStart = touch.gameObject;
    }

    static void Game()
    {
        Sound();
        Make("PersistentData", null).AddComponent<PersistentData>();

        GameObject car = Make("Car", null);
        car.tag = Constants.PLAYER_TAG;
        Rigidbody body = car.AddComponent<Rigidbody>();
        car.AddComponent<EVP.VehicleController>();
        car.AddComponent<CarCollision>();
        car.AddComponent<Collider>();
        // The two trigger points sit 2 units ahead of and behind the car's centre on its local z
        // axis; Host's park and leave commands message them by name.
        Add<TriggerFront>("TriggerFront", car.transform).transform.localPosition = new Vector3(0f, 0f, 2f);
        Add<TriggerBack>("TriggerBack", car.transform).transform.localPosition = new Vector3(0f, 0f, -2f);

        GameObject obstacle = Make("Obstacle", null);
        obstacle.tag = Constants.OBSTACLE_TAG;
        obstacle.AddComponent<Collider>();
        // Four units along x from the car's start, the object Host's hit command builds its
        // Collision from.
        obstacle.transform.position = new Vector3(4f, 0f, 0f);

        InstantiateManager level = Add<InstantiateManager>("InstantiateManager", null);
        level.carRigidbody = body;
        level.levelPrize = 500;
        level.requiredTicket = 2;
        // Rect serves for plain points because every made object has a RectTransform. The points
        // sit at (0, 0, 10) and (6, 0, 10), so LevelFinishCount gives 2.
        level.finishPoints = new[] { Rect("BayPoint1", null, true, 0f, 0f), Rect("BayPoint2", null, true, 0f, 0f) };
        level.finishPoints[0].position = new Vector3(0f, 0f, 10f);
        level.finishPoints[1].position = new Vector3(6f, 0f, 10f);
        level.finish = Make("Bay", null);
        level.finish.tag = Constants.FINISH_TAG;
        level.finish.AddComponent<Collider>();
        // The single bay starts on the first point. GoNextFinish moves it to later ones, and
        // ParkArrow, as its child, moves with it.
        level.finish.transform.position = level.finishPoints[0].position;
        GameObject arrow = Make("ParkArrow", level.finish.transform);
        arrow.AddComponent<DisableParkArrow>();
        arrow.AddComponent<Collider>();

        GameManager manager = Add<GameManager>("GameManager", null);
        manager.carData = Cars();

        Transform canvas = Make("Canvas", null).transform;
        GameUI gameUI = Add<GameUI>("GameUI", canvas);
        gameUI.gameOverMenu = EndMenu("GameOverMenu", false, canvas, "GameOverTitle", "SkipLevelEntry", "Home");
        gameUI.completedMenu = EndMenu("CompletedMenu", true, canvas, "CompletedTitle", "NextLevel", "EarnedGold");
        // menuObjectRects keep the order of the entries, so in the completed menu index 0 is the
        // title, 1 NextLevel and 2 EarnedGold; each entry has a Text from Label.
        Text[] completed = gameUI.completedMenu.GetComponent<GameEndAnim>().menuObjectRects.Select(r => r.GetComponent<Text>()).ToArray();
        completed[0].text = "Level completed";
        completed[0].transform.localScale = Vector3.zero;
        gameUI.nextLevelText = completed[1];
        gameUI.earnedGoldText = completed[2];
        // The double-gold button is a child of the earned-gold text, so it is hidden and moved
        // along with it.
        gameUI.doubleGoldButton = Press("DoubleGold", completed[2].transform, manager.DoubleGold);
        Text[] gameOver = gameUI.gameOverMenu.GetComponent<GameEndAnim>().menuObjectRects.Select(r => r.GetComponent<Text>()).ToArray();
        gameOver[0].text = "Game over";
        gameOver[1].text = "Skip level";
        Transform skipEntry = gameOver[1].transform;
        gameUI.skipLevelButton = Press("SkipLevel", skipEntry, manager.SkipLevel);
        gameUI.gearAnimArrow = Hidden(Label("GearHint", canvas, "Shift into park").gameObject);
        gameUI.tick = Hidden(Label("Tick", canvas, "Parked").gameObject);
        // A scale of (0, 0, 1) hides the tick until GameUI.ShowTick tweens it to one.
        gameUI.tick.transform.localScale = new Vector3(0f, 0f, 1f);

        GameObject rig = Make("CameraRig", null);
        rig.AddComponent<CameraController>();
        Add<Camera>("Camera", rig.transform);
        MobileDrag drag = Add<MobileDrag>("MobileDrag", canvas);
        // The camera button calls MobileDrag.NextCamera, which toggles nextCamIndex between 0 and
        // 1.
        Press("NextCamera", canvas, drag.NextCamera);

        GameSettings settings = Add<GameSettings>("GameSettings", canvas);
        // The same panel as in the menu, but its controls go into GameSettings' own fields.
        SettingsPanel(canvas, settings.MusicSound, settings.FxSound, settings.Control, settings.GraphicQuality, settings.Language,
            out settings.musicSlider, out settings.fxSlider, out settings.configTexts, out settings.languageFlags, out settings.languageFlag);

        Text count = Label("Count", canvas, "Go!");
        count.transform.localScale = Vector3.zero;
        count.gameObject.AddComponent<CountAnim>();
    }

    static void Sound()
    {
        GameObject go = Make("SoundManager", null);
        // Three AudioSources on one object, assigned in this order to sfx, music and game sound,
        // which is also the order Host's show lists them in.
        SoundManager sound = go.AddComponent<SoundManager>();
        sound.sfxAudioSource = go.AddComponent<AudioSource>();
        sound.musicSource = go.AddComponent<AudioSource>();
        sound.gameSoundSource = go.AddComponent<AudioSource>();
        sound.sounds = new[] { "button", "purchase", "effect", "coin", "punch" }.Select(n => new AudioClip(n)).ToArray();
        sound.menuMusic = new AudioClip("menuMusic");
        sound.gameMusic = new AudioClip("gameMusic");
        sound.signalSound = new AudioClip("signal");
        sound.carStart = new AudioClip("carStart");
    }

    static void SettingsPanel(Transform canvas, Action music, Action fx, Action control, Action graphic, Action language,
        out Slider musicSlider, out Slider fxSlider, out Text[] configTexts, out Sprite[] flags, out Image flag)
    {
        musicSlider = Add<Slider>("Music", canvas);
        // The slider value is dropped; each change just calls the handler, which takes no
        // argument.
        musicSlider.onValueChanged.AddListener(value => music());
        fxSlider = Add<Slider>("Fx", canvas);
        fxSlider.onValueChanged.AddListener(value => fx());
        // configTexts[0] is the control text and configTexts[1] the graphics text.
        configTexts = new[] { Label("ControlText", canvas), Label("GraphicText", canvas) };
        flags = languages.Select(l => new Sprite(l + "Flag")).ToArray();
        flag = Add<Image>("LanguageFlag", canvas);
        Press("Control", canvas, control);
        Press("GraphicQuality", canvas, graphic);
        Press("Language", canvas, language);
    }

    static GameObject EndMenu(string name, bool completed, Transform canvas, params string[] entries)
    {
        GameObject menu = Make(name, canvas);
        menu.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        GameEndAnim anim = menu.AddComponent<GameEndAnim>();
        // menuType is true for the completed menu and false for game over.
        anim.menuType = completed;
        // Each entry is a hidden label named after, and showing, its own name, cast to the
        // RectTransform that Make always provides.
        anim.menuObjectRects = entries.Select(e => (RectTransform)Hidden(Label(e, menu.transform, e).gameObject).transform).ToArray();
        foreach (RectTransform entry in anim.menuObjectRects)
        {
            // Every entry starts 800 units to the left of its anchor.
            entry.anchoredPosition = new Vector2(-800f, 0f);
        }
        // The menu itself is hidden too; GameUI.ShowGameEndMenu activates it.
        return Hidden(menu);
    }

    /// <summary>
    /// Thirteen slots, indices 0 to 12, with only slot 0 unlocked; each call returns a fresh
    /// CarData.
    /// </summary>
    static CarData Cars() => new CarData { carDataSlots = Enumerable.Range(0, 13).Select(i => new CarDataSlot { isCarUnlocked = i == 0 }).ToArray() };

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // Every object gets a RectTransform in place of a Transform, even world objects such as
        // the car, which the casts in Rect and EndMenu rely on.
        var go = new GameObject(name, components.Append(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent);
        // Recording the object here is what lets Find and Host's commands reach it by name.
        made.Add(go);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object, so a call can wrap the value being assigned.
        go.SetActive(false);
        return go;
    }

    static RectTransform Rect(string name, Transform parent, bool active = true, float x = 0f, float y = 0f)
    {
        var rect = (RectTransform)Make(name, parent).transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.gameObject.SetActive(active);
        return rect;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // Buttons are named after their handler.
    static Button Press(string name, Transform parent, Action onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }
}
