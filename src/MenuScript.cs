/*
 * Handles the main menu buttons: Settings opens the settings menu, and QuitGame clears the saved
 * pack choice before quitting the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public void Settings()
    {
        FindObjectOfType<settingsmenuvisible>().OpenSettingsMenu();
    }



    public void QuitGame()
    {
        PlayerPrefs.DeleteKey("currentpack");
        Application.Quit();
    }
}
