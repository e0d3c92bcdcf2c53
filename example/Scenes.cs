// Plays the part of the game's scene files, which are not written here: builds each scene of the
// build and wires every field and control as the inspector would. Art and sound are blank
// placeholders.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The build indices are 0 for the main menu, 1 to 20 for the standard levels, 21 for the
        // end after level 20, 22 to 26 for Lava levels 1 to 5, and 27 for the end menu.
        Engine.Register(0, "MainMenu", MainMenu);
        for (int i = 1; i <= 20; i++)
        {
            // A copy per pass is needed because the lambdas capture the variable, and they would
            // all share the loop's i. That is 21 once the loop ends, so without the copy every
            // scene would build as index 21.
            int index = i;
            Engine.Register(index, "Level" + index, () => Level(index, false));
        }
        Engine.Register(21, "LVL20StandardEnd", () => EndScene(true));
        for (int i = 22; i <= 26; i++)
        {
            int index = i;
            // Indices 22 to 26 become LavaLevel1 to LavaLevel5, and i is copied for the same
            // reason as above.
            Engine.Register(index, "LavaLevel" + (index - 21), () => Level(index, true));
        }
        Engine.Register(27, "EndMenu", () => EndScene(false));
    }

    static void MainMenu()
    {
        var manager = Add<GameManager>("GameManager");
        var levelFader = Make("LevelFader");
        levelFader.AddComponent<FadeToSelectedLevel>();
        // GameManager drives LevelFader's Animator, whose one clip, FadeToSelectedLevel, lasts 1 s
        // and names FadeComplete for its event.
        manager.animator = Animate(levelFader, ("FadeToSelectedLevel", 1f, "FadeComplete"));

        var audio = Make("Audio");
        audio.AddComponent<audiomanagers>();
        // Music is the only looping sound; of the six effects, Timer alone is 0.2 s long and the
        // rest last 1 s.
        audio.AddComponent<audiomanager>().sounds = new[] { Sound("Music", true) };
        audio.AddComponent<audiomanagerEffects>().sounds = new[] { "LevelComplete", "LevelLost", "LevelLostLava", "ObstacleUnlocked/Locked", "Timer", "TimerEnd" }
            .Select(name => Sound(name, false, name == "Timer" ? .2f : 1f)).ToArray();

        var run = Add<startrun>("startrun");
        run.Startrun = Make("Startrun", run.transform);

        var canvas = Make("SettingsCanvas");
        canvas.AddComponent<canvassettings>();
        var settings = canvas.AddComponent<SettingsMenuChanges>();
        var visible = canvas.AddComponent<settingsmenuvisible>();
        var pause = canvas.AddComponent<PauseMenu>();
        // The settings panel starts inactive, so none of the controls under it can be found or
        // clicked until something activates it.
        var panel = visible.SettingsMenu = Make("SettingsPanel", canvas.transform, false);
        settings.message = Label("Message", panel.transform, "Press a key");
        settings.message.enabled = false;
        // Each of the eight bindings gets a button named after the binding plus "key", such as
        // jumpkey.
        foreach (var binding in new[] { "forward", "back", "left", "right", "jump", "pauseresume", "ocib", "ocrlb" })
        {
            // The label is declared before the button so that the click handler captures the
            // variable. It is filled in right after, so at click time it holds the button's
            // caption, which SendText receives before StartAssignment runs.
            TMP_Text label = null;
            var keyButton = Button(binding + "key", panel.transform, () => { settings.SendText(label); settings.StartAssignment(binding); });
            label = keyButton.GetComponentInChildren<TMP_Text>();
            // The field is looked up by name, so each binding must match a public field named
            // keybindingbutton plus that binding on SettingsMenuChanges; otherwise GetField gives
            // null and SetValue throws while the scene is built.
            typeof(SettingsMenuChanges).GetField("keybindingbutton" + binding).SetValue(settings, keyButton);
        }
        settings.musicslider = Add<Slider>("MusicSlider", panel.transform);
        settings.musicslider.onValueChanged.AddListener(settings.MusicVolume);
        settings.effectsslider = Add<Slider>("EffectsSlider", panel.transform);
        settings.effectsslider.onValueChanged.AddListener(settings.EffectsVolume);
        settings.fullscreentoggle = Add<Toggle>("Fullscreen", panel.transform);
        settings.fullscreentoggle.onValueChanged.AddListener(settings.SetFullscreen);
        settings.fullscreencheckmark = Add<Image>("Checkmark", settings.fullscreentoggle.transform);
        settings.qualitydropdown = Add<TMP_Dropdown>("Quality", panel.transform);
        // Quality has three options, so its index runs from 0 to 2; the resolution dropdown gets
        // no options here.
        settings.qualitydropdown.options.AddRange(new[] { "Low", "Medium", "High" });
        settings.qualitydropdown.onValueChanged.AddListener(settings.SetQuality);
        settings.resolutiondropdown = Add<TMP_Dropdown>("Resolution", panel.transform);
        settings.resolutiondropdown.onValueChanged.AddListener(settings.SetResolution);
        Button("TestSound", panel.transform, settings.TestEffectsVolume);
        Button("CancelAssignment", panel.transform, settings.CancelAssignment);
        Button("ResetSettings", panel.transform, settings.ToggleConfirmationUI);
        // The reset confirmation starts inactive, so ResetSettingsYes and ResetSettingsNo can be
        // reached only once it has been activated.
        settings.ConfirmationUI = Make("SettingsConfirmation", panel.transform, false);
        Button("ResetSettingsYes", settings.ConfirmationUI.transform, settings.ResetSettingsToDefault);
        Button("ResetSettingsNo", settings.ConfirmationUI.transform, settings.No);
        Button("CloseSettings", panel.transform, visible.CloseSettingsMenu);
        Button("SettingsBack", panel.transform, pause.SettingsBack);
        // The pause panel and the fader start hidden, while MainMenuPanel starts active.
        pause.PauseMenuUI = Make("PausePanel", canvas.transform, false);
        Button("Resume", pause.PauseMenuUI.transform, pause.Resume);
        Button("PauseSettings", pause.PauseMenuUI.transform, pause.Settings);
        Button("ExitToLevelSelect", pause.PauseMenuUI.transform, pause.ExitToLevelSelect);
        pause.fader = Add<Image>("Fader", canvas.transform);
        pause.fader.enabled = false;
        pause.MainMenu = Make("MainMenuPanel", canvas.transform);

        var menu = Add<MenuScript>("Menu");
        Button("Settings", menu.transform, menu.Settings);
        Button("Quit", menu.transform, menu.QuitGame);
        // Each pack button stores its pack and opens that pack's level select.
        var packs = Add<PackSelecter>("Packs");
        // Both level lists are root objects that start inactive. A pack button shows its own list
        // and hides the other, so these buttons never show the two lists together.
        var levels = Make("StandardLevels", null, false);
        var lavaLevels = Make("LavaLevels", null, false);
        Button("StandardPack", packs.transform, () => { manager.LoadPack("Standard"); levels.SetActive(true); lavaLevels.SetActive(false); });
        packs.lavaplay = Button("LavaPack", packs.transform, () => { manager.LoadPack("Lava"); lavaLevels.SetActive(true); levels.SetActive(false); });
        // Range(1, 20) gives buttons Level1 to Level20 for build indices 1 to 20, and Range(22, 5)
        // gives 22 to 26, named LavaLevel1 to LavaLevel5. Each lambda captures its own Select
        // argument, so no copy is needed.
        levels.AddComponent<LevelSelect>().levelbuttons = Enumerable.Range(1, 20)
            .Select(index => Button("Level" + index, levels.transform, () => manager.LoadSelectedLevel(index))).ToArray();
        lavaLevels.AddComponent<LevelSelectLava>().levelbuttons = Enumerable.Range(22, 5)
            .Select(index => Button("LavaLevel" + (index - 21), lavaLevels.transform, () => manager.LoadSelectedLevel(index))).ToArray();

        var stats = Add<Cuberobberstats>("Stats");
        stats.totalbonusgoldcollected = Label("TotalGold", stats.transform, "");
        stats.totallevelscompleted = Label("TotalLevels", stats.transform, "");
        Button("ResetStats", stats.transform, stats.ResetStats);
        stats.confirmationUI = Make("StatsConfirmation", stats.transform);
        Button("StatsYes", stats.confirmationUI.transform, stats.Yes);
        Button("StatsNo", stats.confirmationUI.transform, stats.No);
        Add<PlayerPrefsInitializer>("PlayerPrefsInitializer");
        var howToPlay = Add<howtoplaytext>("HowToPlay");
        howToPlay.page3text = Label("Page3", howToPlay.transform, "");
        howToPlay.page8text = Label("Page8", howToPlay.transform, "");
        howToPlay.page9text = Label("Page9", howToPlay.transform, "");
    }

    /// <summary>
    /// The player starts at the origin on a floor that ends at x = -6 (-4 in the Lava pack, where
    /// lava lies beyond it) and z = -5; the README says which keys reach what.
    /// </summary>
    static void Level(int index, bool lava)
    {
        Add<GameManager>("GameManager");
        // The floor's top is at y = 0 (centre -0.5, height 1). Its far sides are at x = 10, from 2
        // plus half of 16 or, in the Lava pack, 3 plus half of 14, and at z = 10, from 2.5 plus
        // half of 15.
        Box("Floor", lava ? 3 : 2, -.5f, 2.5f, sizeX: lava ? 14 : 16, sizeZ: 15);
        // The lava is a 2 by 2 block from x = -6 to -4 and from z = -1 to 1, just past the edge of
        // the Lava floor.
        if (lava) Box("Lava", -5, -.5f, 0, "Lava", 2, 1, 2);
        var player = Box("Player", 0, .5f, 0, "Player");
        var movement = player.AddComponent<PlayerMovement>();
        movement.rb = player.AddComponent<Rigidbody>();
        player.AddComponent<Renderer>();
        // Array order sets the material indices: Normal 0, Invisible 1, Dying 2, Respawning 3.
        movement.material = new[] { "Normal", "Invisible", "Dying", "Respawning" }.Select(name => new Material(name)).ToArray();
        var goal = Box("Goal", 6, .5f, 0);
        if (lava) goal.AddComponent<LevelCompleteLava>(); else goal.AddComponent<LevelCompleteStandard>();
        var fade = Add<Fade>("Fade");
        // Both fade clips last 1 s: FadeOut names LevelComplete and FadeSameLevel names
        // RestartLevel.
        fade.animator = Animate(fade.gameObject, ("FadeOut", 1f, "LevelComplete"), ("FadeSameLevel", 1f, "RestartLevel"));
        Add<LevelCounter>("LevelCounter").textlevel = Add<Text>("LevelText");
        var gold = Add<Text>("GoldText");
        gold.gameObject.AddComponent<GoldCollected>();
        var info = Add<InfoBoxOpenClose>("InfoBox");
        info.InfoBoxUI = Make("InfoBoxPanel");
        Button("CloseInfoBox", info.InfoBoxUI.transform, info.CloseInfoBox);
        var reset = Add<ResetButton>("ResetButton");
        reset.ResetButtonUI = Make("ResetPanel");
        Button("ResetLevel", reset.ResetButtonUI.transform, reset.ResetLevel);

        // The guard moves between z = 2 and z = 6 with MoveSpeed 2, and its first waypoint is its
        // own start. The patrol guard goes from (3, 3) to (4, 4) with MoveSpeed 0.5.
        var guard = Box("Guard", 0, .5f, 2, "Guard").AddComponent<obstaclemoverr>();
        guard.waypoints = new[] { Point(0, .5f, 2), Point(0, .5f, 6) };
        guard.MoveSpeed = 2;
        var patrol = Box("PatrolGuard", 3, .5f, 3, "Guard").AddComponent<PatrolSlow>();
        patrol.waypoints = new[] { Point(3, .5f, 3), Point(4, .5f, 4) };
        patrol.MoveSpeed = .5f;
        var rotator = Box("Rotator", -3, .5f, 3).AddComponent<obstaclerotator>();
        rotator.MoveSpeed = 90;
        rotator.axis = "";
        // The button at z = -3 has a time of 3 and is tied to an obstacle at (8, 8); its timer
        // text starts disabled.
        var button = Box("Button", 0, .5f, -3).AddComponent<ButtonTrigger>();
        button.time = 3;
        button.buttonobstacle = Box("ButtonObstacle", 8, .5f, 8);
        button.buttonobstacle.AddComponent<ButtonObstacle>();
        button.timer = Add<Text>("Timer");
        button.timer.enabled = false;
        // The unlock trigger at (2.5, -2.5) lists one button at (-4, 8), which starts inactive.
        var unlock = Box("UnlockTrigger", 2.5f, .5f, -2.5f).AddComponent<UnlockableObstacleTrigger>();
        Box("UnlockableObstacle", 6, .5f, 8).AddComponent<UnlockableObstacle>();
        unlock.buttons = new[] { Box("UnlockedButton", -4, .5f, 8) };
        unlock.buttons[0].SetActive(false);
        // Only index 20 gets the extra sections; the Lava levels are 22 to 26, so they never do.
        if (index == 20) Level20(player.transform, gold);
    }

    static void Level20(Transform player, Text gold)
    {
        // The two extra sections are 40 by 40 floors centred at x = 100, one at z = 0 and one at z
        // = 100. They span x = 80 to 120, far past the first floor, which ends at x = 10.
        Box("Section2", 100, -.5f, 0, sizeX: 40, sizeZ: 40);
        Box("Section3", 100, -.5f, 100, sizeX: 40, sizeZ: 40);
        var camera = Add<Lvl20standardcamera>("Camera");
        camera.player = player;
        // One camera Animator, with clips p1top2 and p2top3, is shared by the first two gold
        // scripts. Gold1 lies on the first floor, and Gold2 and Gold3 lie in the second and third
        // sections.
        var cameraAnimator = Animate(camera.gameObject, ("p1top2", 1f, "p1top2"), ("p2top3", 1f, "p2top3"));
        var gold1 = Box("Gold1", -2.5f, .5f, -2.5f).AddComponent<Lvl20standardgold1>();
        gold1.cameraanimator = cameraAnimator;
        gold1.goldcollected = gold;
        var gold2 = Box("Gold2", 98, .5f, 0).AddComponent<Lvl20standardgold2>();
        gold2.cameraanimator = cameraAnimator;
        gold2.goldcollected = gold;
        Box("Gold3", 98, .5f, 100).AddComponent<Lvl20standardgold3>().goldcollected = gold;
        // Prefab takes the falling guard out of the engine's object list, so it gets no frame
        // messages and Game.Find never returns it; the components added next become part of that
        // original.
        var guard = Engine.Prefab(Box("FallingGuard", 0, 0, 0, "Guard"));
        guard.AddComponent<Rigidbody>();
        guard.AddComponent<lifetimeguardphysics>();
        Add<LVL20StandardSpecialFeatures>("SpecialFeatures").guardprefab = guard;
    }

    static void EndScene(bool level20)
    {
        var manager = Add<GameManager>("GameManager");
        // Build index 21 passes true and triggers its 0.5 s End clip while the scene is built;
        // index 27 gets only the back button.
        if (level20)
        {
            var end = Add<Lvl20standardend>("End");
            Animate(end.gameObject, ("End", .5f, "CursorVisible")).SetTrigger("End");
        }
        Button("BackToMainMenu", null, manager.BackToMainMenuFromFinish);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The parent is set before activation, so an object under an inactive parent is inactive
        // in the hierarchy even when it is created active.
        gameObject.transform.parent = parent;
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Transform Point(float x, float y, float z)
    {
        var point = Make("Waypoint").transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    static GameObject Box(string name, float x, float y, float z, string tag = "Untagged", float sizeX = 1, float sizeY = 1, float sizeZ = 1)
    {
        // Box reuses and renames the object that Point makes, so every box is a positioned object
        // with a BoxCollider of the given size.
        var box = Point(x, y, z).gameObject;
        box.name = name;
        box.tag = tag;
        box.AddComponent<BoxCollider>().size = new Vector3(sizeX, sizeY, sizeZ);
        return box;
    }

    static TMP_Text Label(string name, Transform parent, string text)
    {
        var label = Add<TMP_Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        // The caption label carries the button's own name, and that is the text Show prints for
        // the button.
        Label("Label", button.transform, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Each tuple goes to AddClip in order: trigger name, length in seconds, and the method name
    /// for the clip's event.
    /// </summary>
    static Animator Animate(GameObject target, params (string trigger, float length, string eventMethod)[] clips)
    {
        var animator = target.AddComponent<Animator>();
        foreach (var clip in clips) animator.AddClip(clip.trigger, clip.length, clip.eventMethod);
        return animator;
    }

    // A placeholder clip: silent, lasting 1 s, or a short tick for the timer that ticks once a second.
    static Sound Sound(string name, bool loop, float length = 1f) => new Sound { name = name, clip = new AudioClip(name, length), volume = 1f, pitch = 1f, loop = loop };
}
