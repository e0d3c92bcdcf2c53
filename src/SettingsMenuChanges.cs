/*
 * Backs the settings menu. Control handlers write each choice to PlayerPrefs and apply it at once
 * to audio, QualitySettings or Screen. Start copies stored values into the controls only on its
 * first run after launch, and ResetSettingsToDefault rewrites every setting and key binding.
 * Rebinding takes three steps: SendText picks the label to update, StartAssignment launches
 * AssignKey, which sets waitingforkey, and OnGUI captures the next key event into newKey before
 * AssignKey stores it on GameManager.GM. Every handler first calls No to hide the reset
 * confirmation panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SettingsMenuChanges : MonoBehaviour
{
    /// <summary>
    /// Not assigned in this class.
    /// </summary>
    public static SettingsMenuChanges instance;

    public GameObject ConfirmationUI;

    public TMP_Text message;
    /// <summary>
    /// Set by SendText and written by AssignKey once a key is captured.
    /// </summary>
    private TMP_Text buttonText;

    /// <summary>
    /// OnGUI fills this and AssignKey reads it.
    /// </summary>
    private KeyCode newKey;
    private Event keyevent;
    /// <summary>
    /// True between the start of AssignKey and OnGUI seeing a key event. While it is set,
    /// StartAssignment refuses to start a second assignment.
    /// </summary>
    private bool waitingforkey;

    public Button keybindingbuttonforward;
    public Button keybindingbuttonback;
    public Button keybindingbuttonleft;
    public Button keybindingbuttonright;
    public Button keybindingbuttonjump;
    public Button keybindingbuttonpauseresume;
    public Button keybindingbuttonocib;
    public Button keybindingbuttonocrlb;

    public Toggle fullscreentoggle;
    public Image fullscreencheckmark;

    public Slider musicslider;
    public Slider effectsslider;
    public TMP_Dropdown resolutiondropdown;
    public TMP_Dropdown qualitydropdown;

    /// <summary>
    /// Filled from Screen.resolutions in Start or ResetSettingsToDefault. Dropdown option i
    /// describes resolutions[i], and SetResolution relies on that.
    /// </summary>
    Resolution[] resolutions;

    public void MusicVolume(float musicvolume)
    {
        No();
        PlayerPrefs.SetFloat("musicvolume", musicvolume);
        // Only the AudioSource that GetComponent returns on the audiomanager object is changed.
        // The stored value is what audiomanager reads when it creates its sources in Awake.
        FindObjectOfType<audiomanager>().GetComponent<AudioSource>().volume = musicvolume;
    }

    public void EffectsVolume(float effectsvolume)
    {
        No();
        // Only stored here; audiomanagerEffects copies this value to all its sources every frame
        // in Update.
        PlayerPrefs.SetFloat("effectsvolume", effectsvolume);
    }

    public void TestEffectsVolume()
    {
        No();
        // settingsmenuvisible stops this sound when the menu closes.
        FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
    }

    public void SetQuality(int qualityindex)
    {
        No();
        // The dropdown index is passed straight to QualitySettings, so the dropdown entries must
        // be in the same order as the project's quality levels.
        QualitySettings.SetQualityLevel(qualityindex);
        PlayerPrefs.SetInt("qualityindex", qualityindex);
    }

    public void SetFullscreen(bool isfullscreen)
    {
        No();
        // Setting isOn to the value it already has does not raise the toggle's change event again.
        fullscreentoggle.isOn = isfullscreen;
        Screen.fullScreen = isfullscreen;
        PlayerPrefs.SetInt("isfullscreen",isfullscreen ? 1 : 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        // startrun sets this key to 0 in its Awake, and the end of this block sets it to 1, so the
        // setup below runs once per launch rather than on every scene load.
        if (PlayerPrefs.GetInt("startrun") != 1)
        {
            waitingforkey = false;

            for (int i = 0; i < 7; i++)
            {
                // The button labels show the enum names of the bindings currently held by
                // GameManager.GM.
                keybindingbuttonforward.GetComponentInChildren<TMP_Text>().text = GameManager.GM.forward.ToString();
                keybindingbuttonback.GetComponentInChildren<TMP_Text>().text = GameManager.GM.back.ToString();
                keybindingbuttonleft.GetComponentInChildren<TMP_Text>().text = GameManager.GM.left.ToString();
                keybindingbuttonright.GetComponentInChildren<TMP_Text>().text = GameManager.GM.right.ToString();
                keybindingbuttonjump.GetComponentInChildren<TMP_Text>().text = GameManager.GM.jump.ToString();
                keybindingbuttonpauseresume.GetComponentInChildren<TMP_Text>().text = GameManager.GM.pauseresume.ToString();
                keybindingbuttonocib.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocib.ToString();
                keybindingbuttonocrlb.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocrlb.ToString();
            }

            PlayerPrefs.GetFloat("musicvolume",0.3f);
            musicslider.value = PlayerPrefs.GetFloat("musicvolume");

            PlayerPrefs.GetFloat("effectsvolume", 0.5f);
            effectsslider.value = PlayerPrefs.GetFloat("effectsvolume");

            PlayerPrefs.GetInt("qualityindex", 1);
            qualitydropdown.value = PlayerPrefs.GetInt("qualityindex");
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualityindex"));

            // Any stored value other than 1 means windowed, including a missing key, which GetInt
            // reads as 0.
            if (PlayerPrefs.GetInt("isfullscreen") == 1)
            {
                fullscreentoggle.isOn = true;
                Screen.fullScreen = true;
            }
            else
            {
                fullscreentoggle.isOn = false;
                Screen.fullScreen = false;
            }

            PlayerPrefs.GetInt("resolutionvalue");
            resolutions = Screen.resolutions;
            resolutiondropdown.ClearOptions();
            List<string> options = new List<string>();

            for (int i = 0; i < resolutions.Length; i++)
            {
                // Labels take the form width, "X", height, for example "1920X1080", and are added
                // in array order so dropdown indices match resolutions.
                string option = resolutions[i].width + "X" + resolutions[i].height;
                options.Add(option);
            }

            resolutiondropdown.AddOptions(options);
            // The dropdown clamps an out-of-range saved index into its option range, and that
            // clamped value is what gets written back.
            resolutiondropdown.value = PlayerPrefs.GetInt("resolutionvalue");
            resolutiondropdown.RefreshShownValue();
            PlayerPrefs.SetInt("resolutionvalue", resolutiondropdown.value);



            // Marks the one-time setup as done for this launch.
            PlayerPrefs.SetInt("startrun", 1);
        }
    }

    /// <summary>
    /// Hides the reset confirmation, so touching any setting dismisses a pending reset prompt.
    /// </summary>
    public void No()
    {
        ConfirmationUI.SetActive(false);
    }

    public void ToggleConfirmationUI()
    {
        if (!ConfirmationUI.activeSelf)
        {
            ConfirmationUI.SetActive(true);
        }
        else
        {
            ConfirmationUI.SetActive(false);
        }
    }

    /// <summary>
    /// Called from the confirmation panel and by PlayerPrefsInitializer on first launch. Writes
    /// defaults to PlayerPrefs and then reads them back into the controls, so the stored value and
    /// the control agree.
    /// </summary>
    public void ResetSettingsToDefault()
    {
        PlayerPrefs.SetFloat("musicvolume", 0.3f);
        musicslider.value = PlayerPrefs.GetFloat("musicvolume");

        PlayerPrefs.SetFloat("effectsvolume", 0.5f);
        effectsslider.value = PlayerPrefs.GetFloat("effectsvolume");

        PlayerPrefs.SetInt("qualityindex", 1);
        qualitydropdown.value = PlayerPrefs.GetInt("qualityindex");
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualityindex"));

        PlayerPrefs.SetInt("isfullscreen", 1);
        fullscreentoggle.isOn = true;
        Screen.fullScreen = true;

        PlayerPrefs.GetInt("resolutionvalue");
        resolutions = Screen.resolutions;
        resolutiondropdown.ClearOptions();
        List<string> options = new List<string>();

        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "X" + resolutions[i].height;
            options.Add(option);
        }

        resolutiondropdown.AddOptions(options);
        // The default resolution is the last entry of Screen.resolutions.
        resolutiondropdown.value = resolutiondropdown.options.Count - 1;
        resolutiondropdown.RefreshShownValue();
        PlayerPrefs.SetInt("resolutionvalue", resolutiondropdown.value);


        // These strings must be exact KeyCode names such as "Space" or "Escape", because the lines
        // below convert them with Enum.Parse, which throws on an unknown name.
        PlayerPrefs.SetString("forwardkey", "W");
        PlayerPrefs.SetString("backkey", "S");
        PlayerPrefs.SetString("leftkey", "A");
        PlayerPrefs.SetString("rightkey", "D");
        PlayerPrefs.SetString("jumpkey", "Space");
        PlayerPrefs.SetString("pauseresumekey", "Escape");
        PlayerPrefs.SetString("ocibkey", "I");
        PlayerPrefs.SetString("ocrlbkey", "R");
        GameManager.GM.forward = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("forwardkey", "W"));
        GameManager.GM.back = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("backkey", "S"));
        GameManager.GM.left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("leftkey", "A"));
        GameManager.GM.right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rightkey", "D"));
        GameManager.GM.jump = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("jumpkey", "Space"));
        GameManager.GM.pauseresume = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pauseresumekey", "Escape"));
        GameManager.GM.ocib = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocibkey", "I"));
        GameManager.GM.ocrlb = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocrlbkey", "R"));
        keybindingbuttonforward.GetComponentInChildren<TMP_Text>().text = GameManager.GM.forward.ToString();
        keybindingbuttonback.GetComponentInChildren<TMP_Text>().text = GameManager.GM.back.ToString();
        keybindingbuttonleft.GetComponentInChildren<TMP_Text>().text = GameManager.GM.left.ToString();
        keybindingbuttonright.GetComponentInChildren<TMP_Text>().text = GameManager.GM.right.ToString();
        keybindingbuttonjump.GetComponentInChildren<TMP_Text>().text = GameManager.GM.jump.ToString();
        keybindingbuttonpauseresume.GetComponentInChildren<TMP_Text>().text = GameManager.GM.pauseresume.ToString();
        keybindingbuttonocib.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocib.ToString();
        keybindingbuttonocrlb.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocrlb.ToString();

        No();
    }

    /// <summary>
    /// StopAllCoroutines ends any pending AssignKey on this component, so the binding and its label
    /// stay unchanged.
    /// </summary>
    public void CancelAssignment()
    {
        message.enabled = false;
        waitingforkey = false;
        StopAllCoroutines();
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame. keyevent always holds the latest event, and
        // WaitForKey polls it.
        keyevent = Event.current;

        // The first key event while waiting is captured, and clearing the flag lets later requests
        // start a new assignment.
        if (keyevent.isKey && waitingforkey)
        {
            newKey = keyevent.keyCode;
            waitingforkey = false;
        }
    }

    /// <summary>
    /// KeyName must match one of the eight cases in AssignKey, or the key is captured but never
    /// stored.
    /// </summary>
    public void StartAssignment(string KeyName)
    {
        No();
        if(!waitingforkey)
        {
            StartCoroutine(AssignKey(KeyName));
        }
    }

    /// <summary>
    /// Must run before a key arrives, because AssignKey writes whichever label was last passed
    /// here.
    /// </summary>
    public void SendText(TMP_Text text)
    {
        message.enabled = true;
        buttonText = text;
    }

    /// <summary>
    /// Yields one frame at a time until OnGUI has recorded a key event.
    /// </summary>
    IEnumerator WaitForKey()
    {
        while (!keyevent.isKey)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Stores the captured key under the matching PlayerPrefs name, the same names
    /// ResetSettingsToDefault writes. For example, "jump" followed by pressing F sets
    /// GameManager.GM.jump to KeyCode.F, sets the label to "F" and stores "F" under "jumpkey". A
    /// name with no case leaves the prompt message shown.
    /// </summary>
    public IEnumerator AssignKey(string KeyName)
    {
        waitingforkey = true;

        yield return WaitForKey();

        switch (KeyName)
        {
            case "forward":
                GameManager.GM.forward = newKey;
                buttonText.text = GameManager.GM.forward.ToString();
                PlayerPrefs.SetString("forwardkey", GameManager.GM.forward.ToString());
                message.enabled = false;
                break;

            case "back":
                GameManager.GM.back = newKey;
                buttonText.text = GameManager.GM.back.ToString();
                PlayerPrefs.SetString("backkey", GameManager.GM.back.ToString());
                message.enabled = false;
                break;

            case "left":
                GameManager.GM.left = newKey;
                buttonText.text = GameManager.GM.left.ToString();
                PlayerPrefs.SetString("leftkey", GameManager.GM.left.ToString());
                message.enabled = false;
                break;

            case "right":
                GameManager.GM.right = newKey;
                buttonText.text = GameManager.GM.right.ToString();
                PlayerPrefs.SetString("rightkey", GameManager.GM.right.ToString());
                message.enabled = false;
                break;

            case "jump":
                GameManager.GM.jump = newKey;
                buttonText.text = GameManager.GM.jump.ToString();
                PlayerPrefs.SetString("jumpkey", GameManager.GM.jump.ToString());
                message.enabled = false;
                break;

            case "pauseresume":
                GameManager.GM.pauseresume = newKey;
                buttonText.text = GameManager.GM.pauseresume.ToString();
                PlayerPrefs.SetString("pauseresumekey", GameManager.GM.pauseresume.ToString());
                message.enabled = false;
                break;

            case "ocib":
                GameManager.GM.ocib = newKey;
                buttonText.text = GameManager.GM.ocib.ToString();
                PlayerPrefs.SetString("ocibkey", GameManager.GM.ocib.ToString());
                message.enabled = false;
                break;

            case "ocrlb":
                GameManager.GM.ocrlb = newKey;
                buttonText.text = GameManager.GM.ocrlb.ToString();
                PlayerPrefs.SetString("ocrlbkey", GameManager.GM.ocrlb.ToString());
                message.enabled = false;
                break;
        }
        yield return null;
    }

    public void SetResolution(int resolutionindex)
    {
        No();
        // The index comes from the dropdown, whose options line up with the resolutions array. The
        // current fullscreen mode is kept, and the dropdown's own value is what gets saved.
        Resolution resolution = resolutions[resolutionindex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        PlayerPrefs.SetInt("resolutionvalue", resolutiondropdown.value);
    }
}
