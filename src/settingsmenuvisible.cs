/*
 * Shows and hides the settings panel; closing it also stops the LevelComplete sound that
 * TestEffectsVolume may have started.
 */
using UnityEngine;

public class settingsmenuvisible : MonoBehaviour
{
    public GameObject SettingsMenu;

    public void OpenSettingsMenu()
    {
        SettingsMenu.SetActive(true);
    }

    public void CloseSettingsMenu()
    {
        FindObjectOfType<audiomanagerEffects>().Stop("LevelComplete");
        SettingsMenu.SetActive(false);
    }
}
