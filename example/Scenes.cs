// The example's scenes, built in code as the engine's scene files would hold them: every object
// the scripts look for and every serialized field they read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is handed to Host.SceneBuilder, which calls it while Host is building; the private helpers
/// make objects, colliders and labels, and each scene method wires the scripts' serialized fields
/// by hand.
/// </summary>
public static class Scenes
{
    /// <summary>Prefab name, type, sprite and the level that unlocks it, for each of the 14 plushes.</summary>
    public static readonly (string name, PLUSHTYPE type, string sprite, int level)[] Plushes =
    {
        ("Cat", PLUSHTYPE.CAT, "Plush_Cat", 1), ("Tiger", PLUSHTYPE.TIGER, "Plush_Tiger", 1),
        ("Ted", PLUSHTYPE.TED, "Plush_Ted", 3), ("Turtle", PLUSHTYPE.TURTLE, "Plush_Turtle", 5),
        ("Pengu", PLUSHTYPE.PENGU, "Plush_Pengu", 7), ("Rat", PLUSHTYPE.RAT, "Plush_Rat", 9),
        ("Sheep", PLUSHTYPE.SHEEP, "Plush_Sheep", 11), ("Monkey", PLUSHTYPE.MONKEY, "Plush_Monkey", 13),
        ("Ladybug", PLUSHTYPE.BUG, "Plush_Ladybug", 15), ("Ham", PLUSHTYPE.HAM, "Plush_Hamster", 16),
        ("Fox", PLUSHTYPE.FOX, "Plush_Fox", 17), ("Elk", PLUSHTYPE.ELK, "Plush_Elk", 18),
        ("Elephant", PLUSHTYPE.ELEPHANT, "Plush_Elephant", 19), ("Bunny", PLUSHTYPE.BUNNY, "Plush_Bunny", 20),
    };

    /// <summary>
    /// GameScene_Web gets the same objects as GameScene; any other unknown name only prints a
    /// message, so the loaded scene stays empty.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Splash") Splash();
        else if (scene == "GameScene" || scene == "GameScene_Web") Game();
        else if (scene == "PlushGallery") Gallery();
        else Console.WriteLine("There is no scene named " + scene);
    }

    /// <summary>
    /// When no asset loads, a bare Sprite carrying only the name is made, so every sprite field is
    /// filled and Show can still print which art was meant.
    /// </summary>
    static Sprite Art(string name) => Resources.Load<Sprite>(name) ?? new Sprite { name = name };
    /// <summary>
    /// A clip here is only a named object with no sound data; each call makes a new one, even for a
    /// name already used.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The position is set after parenting and is a world position, so x and y are not offsets from
    /// the parent; callers that want a child at its parent's spot pass the parent's coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        return go;
    }

    /// <summary>
    /// Host.Click sends mouse events only to an object with an enabled Collider2D, so anything
    /// meant to be clicked must pass through here.
    /// </summary>
    static GameObject Clickable(GameObject go)
    {
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// Deactivated objects miss the OnEnable that LoadScene sends to active root trees after
    /// building, and Click does not find them until a script shows them.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, float x, float y, string text)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The MainCamera tag is what Camera.main looks up; z of -10 keeps the camera in front of the z
    /// 0 plane every other object uses.
    /// </summary>
    static GameObject Camera(float x, float y)
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(x, y, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>
    /// The company logo and the title share the origin; the SplashScreen on the title is given the
    /// company object and the three title frames.
    /// </summary>
    static void Splash()
    {
        Camera(0, 0);
        var company = Obj("Company", null, 0, 0, "Logo_Company");
        var title = Obj("Title", null, 0, 0, "Logo_Blank").AddComponent<SplashScreen>();
        title.company = company;
        title.gametitlelogo = new[] { Art("Title_1"), Art("Title_2"), Art("Title_3") };
    }

    /// <summary>
    /// The system's duration bounds how long it counts as alive after it starts to play.
    /// </summary>
    static ParticleSystem Particle(string name, GameObject parent, float duration)
    {
        var go = Obj(name, parent);
        go.AddComponent<CFX_AutoDestructShuriken>();
        var ps = go.AddComponent<ParticleSystem>();
        ps.duration = duration;
        return ps;
    }

    /// <summary>
    /// Each home gets four slot objects as children, at y 2.5, 0, -2.5 and -5, and starts with
    /// empty plush and target lists.
    /// </summary>
    static Home MakeHome(string name, float x)
    {
        var home = Obj(name, null, x, 0).AddComponent<Home>();
        home.targetPlush = new List<PLUSHTYPE>();
        home.targets = new List<GameObject>();
        home.targetPosition = Enumerable.Range(0, 4).Select(i => Obj(name + "Slot" + i, home.gameObject, x, 2.5f - 2.5f * i).transform).ToList();
        return home;
    }

    /// <summary>
    /// Objects are created first and most cross-references are assigned at the end, since Critter,
    /// LevelManager and Timer each need objects made later in this method.
    /// </summary>
    static void Game()
    {
        var cam = Camera(0, 10);
        var music = Obj("Music").AddComponent<AudioSource>();
        music.clip = Clip("music_day_menu");
        music.Play();

        var controller = Obj("GameController");
        controller.tag = "GameController";
        var critter = controller.AddComponent<Critter>();
        var lm = controller.AddComponent<LevelManager>();
        Obj("__Critters");

        // Prefabs wait under an inactive holder, out of play.
        var prefabs = Hidden(Obj("__Prefabs"));
        // The one Stars system is shared by every plush prefab.
        var stars = Particle("Stars", prefabs, 1).gameObject;
        var explode = Obj("Explode", prefabs);
        explode.AddComponent<CFX_AutodestructWhenNoChildren>();
        explode.AddComponent<CFX_ShurikenThreadFix>();
        var help = explode.AddComponent<CFX_InspectorHelp>();
        help.Title = "Explosion";
        help.HelpText = "Burst that removes itself when its particles are done.";
        // The burst lives under Explode, so Explode has a child system to wait on.
        Particle("Burst", explode, 1.5f);
        var timePower = Obj("TimePower", prefabs, 0, 0, "Power_Time");
        timePower.AddComponent<TimePower>().clipPower = Clip("power_time");
        var bombPower = Obj("BombPower", prefabs, 0, 0, "Power_Bomb");
        var bomb = bombPower.AddComponent<BombPower>();
        bomb.particleExplode = explode;
        bomb.clipExplode = Clip("explode");
        // Each plush prefab has gravity scale 0 so the body step does not pull it down, and a
        // non-trigger box so Host can pair it with trigger colliders; prefabs are added in the
        // order of Plushes.
        foreach (var p in Plushes)
        {
            var go = Obj("P_" + p.name, prefabs, 0, 0, p.sprite);
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            go.AddComponent<BoxCollider2D>();
            var plush = go.AddComponent<Plush>();
            plush.plush = p.type;
            plush.spriteWrong = Art("Plush_Wrong");
            plush.particleStars = stars;
            plush.powerupTypes = new[] { timePower, bombPower };
            plush.speed = 12;
            plush.clipWin = Clip("win");
            plush.clipWrong = Clip("wrong");
            plush.clipReset = Clip("reset");
            critter.prefabs.Add(go);
        }

        var homeL = MakeHome("__LEFT__", -3.5f);
        var homeR = MakeHome("__RIGHT__", 3.5f);

        // The play area, where the camera moves when a game starts.
        var game = Obj("Game");
        var scoreText = Label("Score", game, -2, 4.5f, "Score: 0");
        var score = scoreText.gameObject.AddComponent<Score>();
        score.multiText = scoreText;
        score.maxCount = 5;
        var timerText = Label("Timer", game, 2, 4.5f, "Time: 30");
        var timer = timerText.gameObject.AddComponent<Timer>();
        timer.autoBegin = false;
        timer.startTime = 30;
        timer.criticalTime = 10;
        timer.audioMusic = music;
        timer.clipCritTime = Clip("critical_time");
        // The effect text sits under a hidden TimerEffect holder, so it shows only once that
        // holder is activated.
        timer.em = Obj("TimerEffectText", Hidden(Obj("TimerEffect", game, 0, 2))).AddComponent<EffectManager>();
        var tapText = Label("TapToStart", game, 0, -1, "Tap an arrow to start").gameObject;
        var arrows = Hidden(Obj("Arrows", game));
        // The first two entries are the clickable arrows and the last two are hint sprites without
        // colliders; only the first two get an ArrowButton further down.
        var arrowKeys = new[]
        {
            Clickable(Obj("Left", arrows, -2, -4, "Arrow_Left")), Clickable(Obj("Right", arrows, 2, -4, "Arrow_Right")),
            Obj("LeftHint", arrows, -1, -3, "Arrow_Hint"), Obj("RightHint", arrows, 1, -3, "Arrow_Hint"),
        };
        var pause = Clickable(Obj("Pause", game, 4, 4.5f, "Button_Pause"));
        pause.AddComponent<PauseButton>().lm = lm;
        var shiny = Obj("ShinyLight", game, 0, 0, "Light_Shiny");
        var rotateLight = shiny.AddComponent<RotateShinyLight>();
        rotateLight.speed = 0.5f;
        var activeLight = Obj("ActiveLight", game, 0, 0, "Light_Active").AddComponent<ActiveLight>();
        // The level text and the time bonus text share this hidden holder, so they appear
        // together.
        var nextLevel = Hidden(Obj("NextLevel", game));
        var levelText = Label("LevelText", nextLevel, 0, 2, "");
        var bonusText = Label("TimerBonus", nextLevel, 0, 0, "");
        var tapContinue = Hidden(Label("TapToContinue", game, 0, -2, "Tap to continue").gameObject);
        var newPlush = Hidden(Obj("NewPlush", game, 0, 1, "Plush_Cat"));
        var gameOver = Hidden(Obj("GameOver", game));
        Label("GameOverText", gameOver, 0, 2, "GAME OVER");
        var pauseScreen = Hidden(Obj("PauseScreen", game));
        // Resume closes the pause screen through ButtonNext, wired to the same LevelManager as the
        // pause button.
        Clickable(Obj("Resume", pauseScreen, 0, 0, "Button_Resume")).AddComponent<ButtonNext>().lm = lm;

        // The main menu, above the play area.
        var mainMenu = Obj("MainMenu", null, 0, 10);
        var menuAnim = mainMenu.AddComponent<Animator>();
        // The same back-to-menu button is made twice, under the game over screen and under the
        // pause screen; camMovePos 10 is the height of the main menu and of the camera's start.
        foreach (var (name, parent) in new[] { ("GameOverMenu", gameOver), ("PauseMenu", pauseScreen) })
        {
            var back = Clickable(Obj(name, parent, 0, -2, "Button_Menu")).AddComponent<ButtonMenu>();
            back.lm = lm;
            back.menu = mainMenu;
            back.menuAnim = menuAnim;
            back.camMovePos = 10;
        }
        var sky = Obj("Sky", null, 0, 10, "Sky").GetComponent<SpriteRenderer>();
        var sunLight = Obj("SunLight", null, 2.5f, 13.5f, "Light_Sun").GetComponent<SpriteRenderer>();
        // The object named Moon starts with the Sun sprite tinted yellow; its Moon script is given
        // the moon sprite, the sky renderer and the sun light separately.
        var moonGo = Clickable(Obj("Moon", null, 2.5f, 13.5f, "Sun"));
        moonGo.GetComponent<SpriteRenderer>().color = Color.yellow;
        var moon = moonGo.AddComponent<Moon>();
        moon.moon = Art("Moon");
        moon.sky = new[] { sky };
        moon.extra = sunLight;
        moon.activeLight = Art("Light_Moon");
        moon.lm = lm;
        moon.speed = 1;

        // Button here is the game's own Button class, which shadows the one brought in by the
        // UnityEngine.UI using; camMovePos 0 is the height of the play area.
        var play = Clickable(Obj("Play", mainMenu, 0, 9, "Button_Play")).AddComponent<Button>();
        play.Arrows = arrows;
        play.lm = lm;
        play.anim = menuAnim;
        play.moon = moonGo.transform;
        play.camMovePos = 0;
        play.clipClick = Clip("click");
        foreach (var a in arrowKeys.Take(2))
        {
            var arrow = a.AddComponent<ArrowButton>();
            arrow.critter = critter;
            // The side is taken from the object's name, so renaming Left would turn both arrows
            // into right arrows.
            arrow.isLeftArrow = a.name == "Left";
            arrow.playbutton = play;
        }

        var buttons = Obj("Buttons", mainMenu, 0, 7);
        // These three screens are root objects, not children of the main menu, so hiding the menu
        // does not hide them.
        var credits = Hidden(Obj("CreditsScreen", null, 0, 10));
        Label("CreditsText", credits, 0, 11, "A game about sorting plushes.");
        var stats = Hidden(Obj("StatsScreen", null, 0, 10));
        var statistics = stats.AddComponent<Statistics>();
        statistics.t = Label("StatsText", stats, 0, 11, "");
        statistics.mainMenu = mainMenu;
        var resetGo = Obj("Reset", stats, 0, 7, "Button_Reset");
        var reset = resetGo.AddComponent<ResetButton>();
        reset.stats = statistics;
        // The reset button has no collider; Host.Click reaches it through the UI Button's onClick,
        // which calls the ResetButton's Reset.
        resetGo.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(reset.Reset);
        var unlock = Hidden(Obj("UnlockScreen", null, 0, 10));
        Label("Text", unlock, 0, 13, "");
        // Five items to a row, 1.5 apart: Monkey at index 7 lands at x -3 + 1.5 * 2 = 0 and y 12 -
        // 1.5 * 1 = 10.5, and the 14 plushes fill rows of 5, 5 and 4.
        for (int i = 0; i < Plushes.Length; i++)
        {
            var p = Plushes[i];
            var holder = Obj("P_" + p.name, unlock, -3 + 1.5f * (i % 5), 12 - 1.5f * (i / 5));
            holder.AddComponent<Animator>().enabled = false;
            // The item is placed at its holder's world position, since Obj takes world
            // coordinates; every item starts with the locked sprite and is given its unlocked one.
            var item = Clickable(Obj("Unlock_" + p.name, holder, holder.transform.position.x, holder.transform.position.y, "Plush_Locked"))
                .AddComponent<UnlockPlush>();
            item.unlockedSprite = Art(p.sprite);
            item.unlockLevel = p.level;
        }
        // Back buttons are named after their screens with Screen replaced by Back: CreditsBack,
        // StatsBack and UnlockBack.
        foreach (var screen in new[] { credits, stats, unlock })
            Clickable(Obj(screen.name.Replace("Screen", "Back"), screen, -4, 6, "Button_Back")).AddComponent<ButtonBackCredits>().showMenu = mainMenu;

        var creditsButton = Clickable(Obj("Credits", buttons, -3, 7, "Button_Credits")).AddComponent<ButtonInfo>();
        creditsButton.credits = credits;
        creditsButton.hideMenu = mainMenu;
        // The stats button reuses ButtonInfo, with its credits field pointing at the stats screen
        // and the statsButton flag set.
        var statsButton = Clickable(Obj("Stats", buttons, -2, 7, "Button_Stats")).AddComponent<ButtonInfo>();
        statsButton.credits = stats;
        statsButton.hideMenu = mainMenu;
        statsButton.statsButton = true;
        Clickable(Obj("Unlock", buttons, -1, 7, "Button_Unlock")).AddComponent<ButtonUnlock>().unlockScreen = unlock;
        Clickable(Obj("Speaker", buttons, 0, 7, "Speaker_On")).AddComponent<ButtonSpeaker>().muted = Art("Speaker_Off");
        var musicButton = Clickable(Obj("MusicSwitch", buttons, 1, 7, "Music_On")).AddComponent<ButtonMusic>();
        musicButton.muted = Art("Music_Off");
        // The music switch is given the same AudioSource that plays the menu music.
        musicButton.musicSource = music;
        Clickable(Obj("Vibration", buttons, 2, 7, "Vibration_On")).AddComponent<ButtonVibration>().muted = Art("Vibration_Off");

        var frame = Hidden(Obj("SignInFrame", null, 0, 10, "Frame_SignIn"));
        var service = frame.AddComponent<PlayServiceButton>();
        service.info_Frame = frame;
        // The sign-in button, like the reset button, has no collider and is reached through the UI
        // Button's onClick.
        Obj("SignInButton", frame, 0, 9, "Button_SignIn").AddComponent<UnityEngine.UI.Button>().onClick.AddListener(service.LogIn);
        // Both buttons share the hidden sign-in frame; the leaderboard one sits at x 3 and the
        // achievements one at x 4.
        foreach (var (name, board) in new[] { ("Leaderboard", true), ("Achievements", false) })
        {
            var signIn = Clickable(Obj(name, buttons, board ? 3 : 4, 7, "Button_" + name)).AddComponent<SignIn>();
            signIn.info_Frame = frame;
            signIn.isLeaderBoard = board;
        }
        var info = Hidden(Obj("InfoPanel", null, 0, 10));
        var replay = Clickable(Obj("Replay", buttons, -4, 7, "Button_Replay")).AddComponent<EveryPlayButton>();
        replay.lm = lm;
        replay.isFirstStart = true;
        Clickable(Obj("Gallery", buttons, 4, 8, "Button_Gallery")).AddComponent<SceneChangeButton>().levelName = "PlushGallery";

        // Each cloud's speed and maxDistance have the same sign: the first moves left toward -10,
        // the second right toward 10.
        var cloud = Obj("Cloud1", null, -4, 12, "Cloud").AddComponent<Cloud>();
        cloud.speed = -0.5f;
        cloud.maxDistance = -10;
        cloud = Obj("Cloud2", null, 3, 8, "Cloud").AddComponent<Cloud>();
        cloud.speed = 0.3f;
        cloud.maxDistance = 10;

        var guideGo = Clickable(Obj("Guide", null, -6, 9, "Guide"));
        var guide = guideGo.AddComponent<Muallim>();
        guide.anim = guideGo.AddComponent<Animator>();
        guide.em = Obj("GuideText", guideGo, -5, 10).AddComponent<EffectManager>();
        // The guide's line is set straight on the effect text; no animation is started here.
        guide.em.Text = "Tap the sun to bring the night.";
        Obj("DeviceControl").AddComponent<DeviceControl>().lm = lm;

        // Critter's links are set only now, after the timer, homes, lights and explosion exist.
        critter.shinyLight = shiny;
        critter.critterChainLength = 23;
        critter.distanceY = 0.5f;
        critter.spawnOffset = -0.5f;
        critter.timer = timer;
        critter.tapText = tapText;
        critter.lm = lm;
        critter.homeL = homeL;
        critter.homeR = homeR;
        critter.activeLight = activeLight;
        critter.queueforwardSpeed = 5;
        critter.explodeParticle = explode;
        critter.clipFirstInit = Clip("first_init");
        critter.clipEx = Clip("explode");
        critter.clipSwoosh = Clip("swoosh");

        lm.critter = critter;
        lm.score = score;
        lm.homeL = homeL;
        lm.homeR = homeR;
        lm.levelText = levelText;
        lm.timer = timer;
        lm.nextLevel = nextLevel;
        lm.pauseGameCollider = pause;
        lm.tap2ContinueGameObject = tapContinue;
        lm.nextLevelTimerBonusText = bonusText;
        lm.gameOver = gameOver;
        lm.highscoreText = timerText;
        lm.game = game;
        lm.arrowKeys = arrowKeys;
        lm.pauseScreen = pauseScreen;
        lm.creditsScreen = credits;
        lm.statsScreen = stats;
        lm.mainMenu = mainMenu;
        lm.unlockScreen = unlock;
        lm.newUnlockedPlush = newPlush;
        lm.explode = explode;
        lm.clipClick = Clip("click");
        lm.clipGameOver = Clip("game_over");
        lm.clipNextLevel = Clip("next_level");
        lm.clipNewPlush = Clip("new_plush");
        lm.clipChainExplode = Clip("chain_explode");
        lm.clipFill = Clip("fill");
        lm.audioMusic = music;
        lm.clipDayMusic = Clip("music_day");
        lm.clipNightMusic = Clip("music_night");
        // The day menu clip is the very clip the music source was given, not a second clip of the
        // same name.
        lm.clipDayMenuMusic = music.clip;
        lm.clipNightMenuMusic = Clip("music_night_menu");
        lm.infoText = Label("InfoText", info, 0, 10, "");
        lm.infoPanel = info;
        // The timer and the LevelManager are given the same game over screen.
        timer.gameOver = gameOver;
    }

    static void Gallery()
    {
        var cam = Camera(0, 0).GetComponent<Camera>();
        var gallery = Obj("Gallery");
        // Pages sit 20 apart along x: Cover at -20, Intro at 0, then each plush at 20 * (index +
        // 1), Cat at 20 and Bunny at 280, 16 pages in all, in this list's order.
        var pages = new List<GameObject> { Obj("Cover", gallery, -20, 0, "Gallery_Cover"), Obj("Intro", gallery, 0, 0, "Gallery_Intro") };
        pages.AddRange(Plushes.Select((p, i) => Obj(p.name, gallery, 20 * (i + 1), 0, p.sprite)));

        var capture = Obj("Capture", null, 0, -4, "Button_Capture");
        // The capture button starts with its sprite and collider off, so Click on it does nothing
        // until a script turns them back on.
        capture.GetComponent<SpriteRenderer>().enabled = false;
        capture.AddComponent<BoxCollider2D>().enabled = false;
        var dp = capture.AddComponent<DownloadPlush>();
        dp.plushes = pages;
        dp.cam = cam;
        dp.camMove = 0;
        dp.speed = 5;
        dp.googlePlay = Hidden(Obj("Watermark", null, 0, 3, "Watermark"));
        dp.whiteSnapShot = Obj("Flash", null, 0, 0, "White").GetComponent<SpriteRenderer>();
        // A white overlay with alpha 0, invisible until its alpha is raised.
        dp.whiteSnapShot.color = new Color(1, 1, 1, 0);
        dp.clipTake = Clip("shutter");
        dp.clipSwift = Clip("swift");
        foreach (var (name, isNext) in new[] { ("Next", true), ("Prev", false) })
        {
            var button = Clickable(Obj(name, null, isNext ? 4 : -4, -4, "Arrow_" + name)).AddComponent<NextButton>();
            button.dp = dp;
            button.isNext = isNext;
        }
        // Both arrows are found by name after the loop creates them; Prev starts hidden.
        dp.next = GameObject.Find("Next");
        dp.prev = Hidden(GameObject.Find("Prev"));
        dp.back = Clickable(Obj("Back", null, -4, 4, "Button_Back"));
        // Back returns to the game scene, which is rebuilt from scratch by Build.
        dp.back.AddComponent<SceneChangeButton>().levelName = "GameScene";

        var spot = Obj("Spotlight", null, 3, 0, "Light_Shiny").AddComponent<CFX_Demo_RotateCamera>();
        spot.rotationCenter = gallery.transform;
        Obj("Sparkle", null, 0, -2, "Sparkle").AddComponent<CFX_Demo_Translate>().speed = 0.5f;
    }
}
