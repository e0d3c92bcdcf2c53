// The start: plays the engine's part. Registers the build's scenes, launches the game on a
// PlayerPrefs file and runs frames as a player's typed commands say.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Launch(string prefsPath)
    {
        // Scenes must be registered first, because Engine.Launch loads build index 0 at once and
        // looks it up in the table that Register fills.
        Scenes.Register();
        Engine.Launch(prefsPath);
    }

    /// <summary>Runs one command line; false once the game has ended.</summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line splits into no words, so FirstOrDefault gives null: no command
        // runs and no frame passes.
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "key":
                // Several keys held together are joined by '+', as in W+D.
                var keys = words[1].Split('+').Select(Enum.Parse<KeyCode>).ToList();
                // The keys stay held for every frame of the span and are released only after it,
                // so GetKeyDown sees them on the first frame alone. A name that is not a KeyCode
                // makes Enum.Parse throw before any key is pressed.
                keys.ForEach(Input.Press);
                // Without a length the keys are held for one fixed step, which is one frame; "key
                // Space 1" holds Space for 1 / 0.02 = 50 frames.
                Frames(words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : Engine.FixedStep);
                keys.ForEach(Input.Release);
                break;
            case "click":
                // Invoke calls the listeners at once without running a frame, so a scene they ask
                // for loads only at the end of the next frame that a key or wait command runs.
                var button = Find<Button>(words[1]);
                if (button != null && button.interactable) button.onClick.Invoke();
                break;
            case "set":
                var value = words[2];
                // The name is tried as a slider, then a toggle, then a dropdown; the first kind
                // found takes the value, and a name that matches none does nothing.
                if (Find<Slider>(words[1]) is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                else if (Find<Toggle>(words[1]) is Toggle toggle) toggle.isOn = bool.Parse(value);
                else if (Find<TMP_Dropdown>(words[1]) is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
                break;
            case "wait": Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Console.Write(Show()); break;
            // Closing the game saves PlayerPrefs, as the engine does when the application ends.
            case "quit": PlayerPrefs.Save(); return false;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return !Engine.QuitRequested;
    }

    static void Frames(float seconds)
    {
        // The span is rounded to whole fixed steps, with one as the least: wait 1 gives 50 frames
        // and wait 0 still gives 1. The loop stops early once Application.Quit has been called.
        for (int i = Math.Max(1, (int)Math.Round(seconds / Engine.FixedStep)); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
    }

    /// <summary>The active, enabled control of that name, as a player could reach it.</summary>
    public static T Find<T>(string name) where T : Behaviour =>
        Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null && c.enabled);

    public static string Show()
    {
        var text = new StringBuilder();
        var scene = SceneManager.GetActiveScene();
        text.AppendLine($"scene {scene.buildIndex} {scene.name}; time scale {Time.timeScale}; cursor {(Cursor.visible ? "shown" : "hidden")}");
        // Only a level has an object named Player, so the menu and end scenes print no player
        // line.
        var player = GameObject.Find("Player")?.GetComponent<PlayerMovement>();
        if (player != null)
            text.AppendLine($"player at {player.transform.position}, material {player.GetComponent<Renderer>().sharedMaterial?.name}, " +
                $"invisible {player.playerinvisible}, can move {player.playercanmove}, dying {player.playerdieing}, kinematic {player.rb.isKinematic}");
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            foreach (var label in o.GetComponents<Text>().Where(t => t.enabled)) text.AppendLine($"text {o.name}: {label.text}");
            // Text under a button is left out here because the button line below prints that
            // caption.
            if (o.transform.parent?.gameObject.GetComponent<Button>() == null)
                foreach (var label in o.GetComponents<TMP_Text>().Where(t => t.enabled)) text.AppendLine($"text {o.name}: {label.text}");
            foreach (var button in o.GetComponents<Button>())
                text.AppendLine($"button {o.name} \"{button.GetComponentInChildren<TMP_Text>()?.text}\"{(button.interactable ? "" : " (locked)")}");
            foreach (var source in o.GetComponents<AudioSource>().Where(s => s.isPlaying))
                text.AppendLine($"sound {source.clip.name} at volume {source.volume.ToString(CultureInfo.InvariantCulture)}");
        }
        text.AppendLine($"screen {Screen.width}x{Screen.height}, {(Screen.fullScreen ? "fullscreen" : "windowed")}; quality {QualitySettings.GetQualityLevel()}");
        // The prefs come sorted by key, since PlayerPrefs keeps them in a SortedDictionary.
        foreach (var pref in PlayerPrefs.All) text.AppendLine($"pref {pref.Key} = {Convert.ToString(pref.Value, CultureInfo.InvariantCulture)}");
        return text.ToString();
    }
}
