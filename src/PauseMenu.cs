/*
 * Pauses and resumes play with the bound pause key. Pausing sets Time.timeScale to 0, shows the
 * pause panel and clears GameManager's ingame flag so its Update keeps the cursor shown. The
 * static flags let other scripts see whether the game is paused or the settings menu is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public Image fader;

    public static bool GameIsPaused = false;
    public static bool SettingsMenuOpen;

    public GameObject PauseMenuUI;
    public GameObject MainMenu;

    void Update()
    {
        // Ignored while the fader image is enabled, so the key does nothing mid-fade.
        if (Input.GetKeyDown(GameManager.GM.pauseresume) && fader.enabled == false)
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
       
    }

    public void Resume()
    {
        // Resuming also closes the settings menu if it was opened from the pause panel.
        FindObjectOfType<settingsmenuvisible>().CloseSettingsMenu();
        PauseMenuUI.SetActive(false);
        SettingsMenuOpen = false;
        GameIsPaused = false;
        Time.timeScale = 1f;
        FindObjectOfType<GameManager>().ingame = true;
        Cursor.visible = false;
    }

    void Pause()
    {
        Time.timeScale = 0f;
        GameIsPaused = true;
        PauseMenuUI.SetActive(true);
        FindObjectOfType<GameManager>().ingame = false;
        Cursor.visible = true;
    }

    public void Settings()
    {
        FindObjectOfType<settingsmenuvisible>().OpenSettingsMenu();
        SettingsMenuOpen = true;
    }

    public void SettingsBack() 
    {
        FindObjectOfType<settingsmenuvisible>().CloseSettingsMenu();
        SettingsMenuOpen = false;
    }

    public void ExitToLevelSelect()
    {
        // Time scale carries across scene loads, so it must return to 1 here or the menu would
        // start frozen.
        Time.timeScale = 1f;
        // LoadScene takes effect after this frame, so the lines below still act on the current
        // scene's objects.
        SceneManager.LoadScene(0);
        FindObjectOfType<GameManager>().ingame = false;
        Cursor.visible = true;
        GameIsPaused = false;
        MainMenu.SetActive(true);
    }

    
}
