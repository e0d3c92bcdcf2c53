// One short test a job of ../shared/jobs.md, each played from scene 0 through the example's own
// scene set-up, as a player would; then the rules that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, as the assembly attribute sets, because the engine's objects, the
/// active scene and the prefs are reached through static members that all tests share.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// A new file name for each test instance, and xunit makes one instance per test, so each test
    /// starts from its own prefs file and Dispose removes it.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public JobTests() => Game.Launch(prefs);
    public void Dispose() => File.Delete(prefs);

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Game.Run(command);
    }

    void Relaunch()
    {
        // Ends the session before launching again on the same prefs file, so a test can check
        // which settings and progress come back after a restart.
        Play("quit");
        Game.Launch(prefs);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Looked up by name on every use rather than kept, so after a death or a reset it gives the
    /// new cube; Lose and InfoBoxAndResetPanel compare it with an earlier copy through NotSame.
    /// </summary>
    static PlayerMovement Player => GameObject.Find("Player").GetComponent<PlayerMovement>();
    /// <summary>
    /// Used where the object may be hidden, such as a panel checked for activeInHierarchy false,
    /// which GameObject.Find would skip; First throws when no object has the name.
    /// </summary>
    static GameObject Any(string name) => Engine.Objects.First(o => o.name == name);
    static string Label(string button) => Any(button).GetComponentInChildren<TMP_Text>().text;
    /// <summary>
    /// In the stub a source counts as playing from Play until its clip's length has passed, until
    /// Stop, or for as long as it loops.
    /// </summary>
    static bool Playing(string clip) => Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()).Any(s => s.clip.name == clip && s.isPlaying);

    /// <summary>
    /// ChooseAPackAndALevel shows the scene is still 0 half a second after the level click and 1 by
    /// 1.2 s; the full 2.5 s matches the pause that test takes before playing.
    /// </summary>
    static void StartLevel(string pack, string level) => Play("click " + pack, "click " + level, "wait 2.5");
    static void CompleteLevels(int count)
    {
        // Each pass holds D for one second and then waits; CompleteALevel shows the next scene
        // loads within a second of that, so from Level1, count passes end on scene count + 1.
        for (int i = 0; i < count; i++) Play("key D 1", "wait 2.5");
    }
    /// <summary>
    /// Escape opens the pause panel, whose ExitToLevelSelect button leads back to scene 0; Pause
    /// shows the time scale is 1 again afterwards.
    /// </summary>
    static void ToMenu() => Play("key Escape", "click ExitToLevelSelect", "wait 0.1");
    /// <summary>
    /// Five Standard levels are needed from Level1; LavaPackUnlocksAtStandardLevel5Not4 shows that
    /// four leave the Lava pack button locked.
    /// </summary>
    static void UnlockLava()
    {
        StartLevel("StandardPack", "Level1");
        CompleteLevels(5);
        ToMenu();
    }
    /// <summary>
    /// Nineteen passes from Level1 end on scene 20, the level with the gold and the falling guards.
    /// </summary>
    static void ToLevel20()
    {
        StartLevel("StandardPack", "Level1");
        CompleteLevels(19);
    }

    [Fact]
    public void FirstLaunchAndMainMenu()
    {
        // A new prefs file gives music volume 0.3 and Standard progress at level 1, and the eight
        // key buttons show the default bindings in this order.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicvolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelreachedstandard"));
        Assert.Equal("W S A D Space Escape I R", string.Join(" ", new[] { "forward", "back", "left", "right", "jump", "pauseresume", "ocib", "ocrlb" }.Select(k => Label(k + "key"))));
        var show = Game.Show();
        Assert.Contains("sound Music at volume 0.3", show);
        Assert.Contains("text TotalLevels: Total Levels Completed: 0", show);
        Assert.Contains("button LavaPack \"Complete level 5 of Standard Pack\" (locked)", show);
        Play("click StandardPack", "wait 0.02");
        // The newline right after the label checks that Level1 has no locked suffix, while Level2
        // has one.
        Assert.Contains("button Level1 \"Level1\"\n", Game.Show());
        Assert.Contains("button Level2 \"Level2\" (locked)", Game.Show());

        // The slider's new value must be stored and used by the music source at the next launch.
        Play("click Settings", "set MusicSlider 0.8");
        Relaunch();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicvolume"));
        Assert.Contains("sound Music at volume 0.8", Game.Show());
    }

    [Fact]
    public void ChooseAPackAndALevel()
    {
        // The locked Level2 keeps the game in scene 0 even after 1.2 s, while currentpack already
        // reads Standard.
        Play("click StandardPack", "wait 0.1", "click Level2", "wait 1.2");
        Assert.Equal("Standard", PlayerPrefs.GetString("currentpack"));
        Assert.Equal(0, Scene);
        // The level loads after a delay: scene 0 half a second after the click, scene 1 by 1.2 s.
        Play("click Level1", "wait 0.5");
        Assert.Equal(0, Scene);
        Play("wait 0.7");
        Assert.Equal(1, Scene);
        Assert.Contains("Current Level: 1", Game.Show());
        Play("wait 1.3");

        CompleteLevels(5);
        ToMenu();
        StartLevel("LavaPack", "LavaLevel1");
        Assert.Equal("Lava", PlayerPrefs.GetString("currentpack"));
        // Lava level 1 is build index 22; index 21 is the scene reached after Standard level 20 in
        // Level20.
        Assert.Equal(22, Scene);
        Assert.Contains("Current Level: 1", Game.Show());
    }

    [Fact]
    public void MoveTheCube()
    {
        // Keys sent 1.2 s after the level click do nothing yet: the cube stays at its start and
        // cannot move.
        Play("click StandardPack", "click Level1", "wait 1.2", "key D 0.5");
        Assert.Equal(new Vector3(0, .5f, 0), Player.transform.position);
        Assert.False(Player.playercanmove);
        // Left idle, the cube turns invisible and its body kinematic; a key press brings back the
        // Normal material and moves it, and 2 s of idling hides it again.
        Play("wait 1");
        Assert.True(Player.playerinvisible && Player.rb.isKinematic);
        Assert.Equal("Invisible", Player.GetComponent<Renderer>().sharedMaterial.name);
        Play("key D 0.3");
        Assert.True(Player.transform.position.x > 0.2f);
        Assert.False(Player.playerinvisible);
        Assert.Equal("Normal", Player.GetComponent<Renderer>().sharedMaterial.name);
        Play("wait 2");
        Assert.True(Player.playerinvisible && Player.rb.isKinematic);
    }

    [Fact]
    public void CompleteALevel()
    {
        StartLevel("StandardPack", "Level1");
        // The complete sound starts while the scene is still 1; within a second the next scene
        // loads, with progress at 2 and one level completed.
        Play("key D 1");
        Assert.True(Playing("LevelComplete"));
        Assert.Equal(1, Scene);
        Play("wait 1");
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("levelreachedstandard"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelscompleted"));
        Play("wait 1.5");

        // Four more passes bring Standard progress to 6 and unlock Lava; finishing Lava level 1
        // moves to scene 23, and the completed count is shared by both packs, so it reaches 6.
        CompleteLevels(4);
        ToMenu();
        StartLevel("LavaPack", "LavaLevel1");
        CompleteLevels(1);
        Assert.Equal(23, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("levelreachedlava"));
        Assert.Equal(6, PlayerPrefs.GetInt("levelscompleted"));
    }

    [Fact]
    public void Lose()
    {
        StartLevel("StandardPack", "Level1");
        // A short step forward must not kill the cube, while a full second of W does, plays the
        // standard loss clip and, 2.5 s later, a new cube stands at the start.
        Play("key W 0.2", "wait 4");
        Assert.False(Player.playerdieing);

        var before = Player;
        Play("key W 1");
        Assert.True(Player.playerdieing);
        Assert.True(Playing("LevelLost"));
        Play("wait 2.5");
        Assert.NotSame(before, Player);
        Assert.Equal(new Vector3(0, .5f, 0), Player.transform.position);

        before = Player;
        // A second death, by A, keeps the game on scene 1, so a loss restarts the same level.
        Play("wait 1.5", "key A 1", "wait 2.5");
        Assert.NotSame(before, Player);
        Assert.Equal(1, Scene);

        ToMenu();
        UnlockLava();
        StartLevel("LavaPack", "LavaLevel1");
        // In the Lava pack a loss plays its own clip, LevelLostLava.
        Play("key A 1");
        Assert.True(Player.playerdieing);
        Assert.True(Playing("LevelLostLava"));
    }

    [Fact]
    public void Jump()
    {
        StartLevel("StandardPack", "Level1");
        // Space in a Standard level leaves the cube at its resting height of 0.5, while in Lava
        // level 1 it lifts the cube above 1.
        Play("key Space", "wait 0.2");
        Assert.Equal(.5f, Player.transform.position.y);
        CompleteLevels(5);
        ToMenu();
        StartLevel("LavaPack", "LavaLevel1");
        Play("key Space", "wait 0.2");
        float height = Player.transform.position.y;
        Assert.True(height > 1f);
        float rising = Player.rb.velocity.y;
        // A second Space in the air must not add lift: the vertical speed keeps falling, and the
        // cube is back at 0.5 within 1.5 s.
        Play("key Space");
        Assert.True(Player.rb.velocity.y < rising);
        Play("wait 1.5");
        Assert.Equal(.5f, Player.transform.position.y, 3);
    }

    [Fact]
    public void Pause()
    {
        StartLevel("StandardPack", "Level1");
        // Paused, the time scale is 0, so half a second of D leaves the cube at x 0, and the
        // cursor shows for the panel.
        Play("key Escape", "key D 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Player.transform.position.x);
        Assert.True(Cursor.visible);
        Assert.True(Any("PausePanel").activeInHierarchy);
        Play("click PauseSettings");
        Assert.True(Any("SettingsPanel").activeInHierarchy);
        Play("click SettingsBack");
        Assert.False(Any("SettingsPanel").activeInHierarchy);
        // Resuming brings back time scale 1 and hides the cursor and the panel; leaving through
        // the pause panel must also leave time scale at 1 in the menu.
        Play("click Resume", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Cursor.visible || Any("PausePanel").activeInHierarchy);
        ToMenu();
        Assert.Equal(0, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void InfoBoxAndResetPanel()
    {
        StartLevel("StandardPack", "Level1");
        Play("key I");
        Assert.True(Any("InfoBoxPanel").activeInHierarchy);
        Play("key I");
        Assert.False(Any("InfoBoxPanel").activeInHierarchy);
        Play("key R", "wait 0.1");
        Assert.True(Any("ResetPanel").activeInHierarchy);
        Assert.True(Cursor.visible);
        var before = Player;
        Play("click ResetLevel", "wait 1.1");
        Assert.NotSame(before, Player);
        Assert.False(Any("ResetPanel").activeInHierarchy);
    }

    [Fact]
    public void Settings()
    {
        // TestSound plays the LevelComplete clip, and CloseSettings stops it.
        Play("click Settings", "set MusicSlider 0.8", "set EffectsSlider 0.2", "set Quality 2", "set Fullscreen false", "set Resolution 0", "click TestSound");
        Assert.Contains("sound Music at volume 0.8", Game.Show());
        Assert.True(Playing("LevelComplete"));
        Play("click CloseSettings");
        Assert.False(Playing("LevelComplete"));
        // After a restart, the effects volume, the music volume, resolution 0 as 1280x720,
        // windowed mode and quality 2 all come back.
        Relaunch();
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("effectsvolume"));
        Assert.Contains("sound Music at volume 0.8", Game.Show());
        Assert.Contains("screen 1280x720, windowed; quality 2", Game.Show());

        // ResetSettings asks first; ResetSettingsYes restores music 0.3, 1920x1080 fullscreen and
        // quality 1, and closes the prompt.
        Play("click Settings", "click ResetSettings");
        Assert.True(Any("SettingsConfirmation").activeInHierarchy);
        Play("click ResetSettingsYes");
        Assert.Contains("sound Music at volume 0.3", Game.Show());
        Assert.Contains("screen 1920x1080, fullscreen; quality 1", Game.Show());
        Assert.False(Any("SettingsConfirmation").activeInHierarchy);
    }

    [Fact]
    public void RebindKeys()
    {
        // Forward becomes UpArrow and the info box key becomes K; for back, CancelAssignment comes
        // before X, so back stays S.
        Play("click Settings", "click forwardkey", "key UpArrow", "wait 0.1", "click ocibkey", "key K", "wait 0.1");
        Play("click backkey", "click CancelAssignment", "key X", "wait 0.1");
        Assert.Equal("UpArrow", Label("forwardkey"));
        Assert.Equal("UpArrow", PlayerPrefs.GetString("forwardkey"));
        Assert.Equal("S", Label("backkey"));
        Play("click CloseSettings");
        StartLevel("StandardPack", "Level1");
        Play("key W 0.5", "key I");
        Assert.Equal(0f, Player.transform.position.z);
        Assert.False(Any("InfoBoxPanel").activeInHierarchy);
        Play("key UpArrow 0.3", "key K");
        Assert.True(Player.transform.position.z > 0.2f);
        Assert.True(Any("InfoBoxPanel").activeInHierarchy);
    }

    [Fact]
    public void Stats()
    {
        UnlockLava();
        Assert.Contains("Total Levels Completed: 5", Game.Show());
        // A second ResetStats click closes the prompt, and so does StatsNo, and neither clears
        // progress (6 after five levels); only StatsYes brings progress to 1 and the total to 0,
        // and locks Lava again.
        Play("click ResetStats", "click ResetStats");
        Assert.False(Any("StatsConfirmation").activeInHierarchy);
        Play("click ResetStats", "click StatsNo");
        Assert.False(Any("StatsConfirmation").activeInHierarchy);
        Assert.Equal(6, PlayerPrefs.GetInt("levelreachedstandard"));
        Play("click ResetStats", "click StatsYes");
        Assert.Equal(1, PlayerPrefs.GetInt("levelreachedstandard"));
        Assert.Contains("Total Levels Completed: 0", Game.Show());
        Assert.Contains("button LavaPack \"Complete level 5 of Standard Pack\" (locked)", Game.Show());
    }

    [Fact]
    public void LavaPackUnlocksAtStandardLevel5Not4()
    {
        StartLevel("StandardPack", "Level1");
        CompleteLevels(4);
        ToMenu();
        Assert.False(Game.Find<Button>("LavaPack").interactable);
        // After four passes progress is 5; completing Level5 itself raises it to 6, which unlocks
        // the button.
        StartLevel("StandardPack", "Level5");
        CompleteLevels(1);
        ToMenu();
        Assert.True(Game.Find<Button>("LavaPack").interactable);
    }

    [Fact]
    public void Level20()
    {
        ToLevel20();
        Assert.Contains("Gold Collected: 0/3", Game.Show());
        // Holding S reaches a button that shows the timer and hides ButtonObstacle; then A takes
        // the first gold, after which the cube stands at (100, 0.5, 0).
        Play("key S 1", "wait 1.1");
        Assert.True(Any("Timer").GetComponent<Text>().enabled);
        Assert.False(Any("ButtonObstacle").activeSelf);
        Play("key A 0.6", "wait 1.5");
        Assert.Equal(new Vector3(100, .5f, 0), Player.transform.position);
        Assert.Contains("Gold Collected: 1/3", Game.Show());
        // 2.5 s later the obstacle is back and more than five guards have spawned, each with x
        // between 82 and 118; within 6.5 s more all are destroyed, which g == null detects because
        // a destroyed object compares equal to null.
        Play("wait 2.5");
        Assert.True(Any("ButtonObstacle").activeSelf);
        var guards = Engine.Objects.Where(o => o.name == "FallingGuard(Clone)").ToList();
        Assert.True(guards.Count > 5);
        Assert.All(guards, g => Assert.True(g.transform.position.x > 82 && g.transform.position.x < 118));
        Play("wait 6.5");
        Assert.All(guards, g => Assert.True(g == null));

        // The second gold places the cube at (100, 0.5, 100), the third ends the level, and 1.5 s
        // later scene 21 shows with the cursor for its button back to the menu.
        Play("key A 0.5", "wait 3");
        Assert.Equal(new Vector3(100, .5f, 100), Player.transform.position);
        Play("key A 0.5");
        Assert.Contains("Gold Collected: 3/3", Game.Show());
        Play("wait 1.5");
        Assert.Equal(21, Scene);
        Assert.True(Cursor.visible);
        Play("click BackToMainMenu", "wait 0.1");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void Obstacles()
    {
        StartLevel("StandardPack", "Level1");
        var guard = Any("Guard").transform;
        var rotator = Any("Rotator").transform;
        // Holding S for a second presses the button: ButtonObstacle hides and the timer reads 3,
        // then 2 a second later.
        Play("key S 1", "wait 0.1");
        Assert.False(Any("ButtonObstacle").activeSelf);
        Assert.Equal("3", Any("Timer").GetComponent<Text>().text);
        Play("wait 1");
        Assert.Equal("2", Any("Timer").GetComponent<Text>().text);
        // The first tick's reset must not clear the flag while the second tick plays.
        Assert.True(Playing("Timer") && Any("Audio").GetComponent<audiomanagerEffects>().soundisplaying);
        // 250 samples 0.02 s apart span 5 s, long enough for the timer to run out: the obstacle
        // returns, the timer text hides, and the guard's z swings between 2 and 6.
        var path = Enumerable.Range(0, 250).Select(i => { Play("wait 0.02"); return guard.position.z; }).ToList();
        Assert.True(Any("ButtonObstacle").activeSelf);
        Assert.False(Any("Timer").GetComponent<Text>().enabled);
        Assert.Equal(2f, path.Min(), 3);
        Assert.Equal(6f, path.Max(), 3);
        Assert.True(rotator.eulerAngles.y < -100);

        // S and D together for 0.6 s reach a second button, which hides UnlockableObstacle and
        // shows UnlockedButton.
        Play("key S+D 0.6");
        Assert.False(Any("UnlockableObstacle").activeSelf);
        Assert.True(Any("UnlockedButton").activeSelf);
    }

    [Fact]
    public void HowToPlay()
    {
        // The how-to-play text follows the bindings, so rebinding forward and the reset key
        // changes it at once.
        Assert.Contains("Use W, S, A and D to move", Game.Show());
        Play("click Settings", "click forwardkey", "key UpArrow", "wait 0.1", "click ocrlbkey", "key T", "wait 0.1");
        Assert.Contains("Use UpArrow, S, A and D to move", Game.Show());
        Assert.Contains("If you press T during a level", Game.Show());
    }

    [Fact]
    public void CursorVisibility()
    {
        // The cursor shows in menus and hides in a level; Mouse1 shows it, and it hides again 0.02
        // s after the key is let go.
        Assert.True(Cursor.visible);
        StartLevel("StandardPack", "Level1");
        Assert.False(Cursor.visible);
        Play("key Mouse1 0.1");
        Assert.True(Cursor.visible);
        Play("wait 0.02");
        Assert.False(Cursor.visible);
        ToMenu();
        Play("wait 0.1");
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void Quit()
    {
        Play("click StandardPack");
        // Run returns false for the click that quits; the prefs file keeps progress but not
        // currentpack, even though the StandardPack click came first.
        Assert.False(Game.Run("click Quit"));
        Assert.True(Engine.QuitRequested);
        Assert.DoesNotContain("currentpack", File.ReadAllText(prefs));
        Assert.Contains("levelreachedstandard", File.ReadAllText(prefs));
    }

    [Fact]
    public void KeptObjects()
    {
        StartLevel("StandardPack", "Level1");
        ToMenu();
        Play("wait 0.1");
        // Going back to the menu must not duplicate the objects kept across scenes: exactly one
        // object holds each of these types.
        foreach (var kept in new[] { typeof(audiomanagers), typeof(canvassettings), typeof(startrun) })
            Assert.Single(Engine.Objects, o => o.GetComponents<Component>().Any(c => c.GetType() == kept));
        Play("click Settings", "set EffectsSlider 0.2", "wait 0.02");
        // The effects slider sets every source on Audio except the first.
        Assert.All(Any("Audio").GetComponents<AudioSource>().Skip(1), s => Assert.Equal(0.2f, s.volume));
    }

    [Fact]
    public void ProgressRisesOnlyOnTheNewestLevelOfAPack()
    {
        // Replaying Level1 when progress is already 2 still moves on to scene 2, but raises
        // neither progress nor the completed count.
        StartLevel("StandardPack", "Level1");
        CompleteLevels(1);
        ToMenu();
        StartLevel("StandardPack", "Level1");
        CompleteLevels(1);
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("levelreachedstandard"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelscompleted"));
    }

    [Fact]
    public void BonusGoldCountsOnlyInOrder()
    {
        ToLevel20();
        // S+A reaches the first gold, which counts at once; D brings the cube back to the start,
        // and taking the first gold again leaves the count at 1, while the next gold, reached with
        // A, raises it to 2.
        Play("key S+A 1", "wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt("bonusgoldstandard"));
        Play("key D 3", "wait 3");
        Assert.Equal(new Vector3(0, .5f, 0), Player.transform.position);
        Play("key S+A 1", "wait 4");
        Assert.Equal(new Vector3(100, .5f, 0), Player.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("bonusgoldstandard"));
        Play("key A 0.5", "wait 3");
        Assert.Equal(2, PlayerPrefs.GetInt("bonusgoldstandard"));
    }
}
