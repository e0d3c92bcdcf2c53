/*
 * Shows and hides a reset panel with the rebindable GameManager.GM.ocrlb key, switching
 * GameManager's ingame flag and cursor visibility with it. ResetLevel plays the loss sound and
 * reloads the level through Fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetButton : MonoBehaviour
{
    public GameObject ResetButtonUI;

    /// <summary>
    /// Static, so every ResetButton shares it. Start clears it so a stale true does not make the
    /// first key press close the panel instead of opening it.
    /// </summary>
    public static bool ResetButtonOpen = false;

    public void OpenResetButton()
    {
        ResetButtonUI.SetActive(true);
        ResetButtonOpen = true;
    }

    public void CloseResetButton()
    {
        ResetButtonUI.SetActive(false);
        ResetButtonOpen = false;
    }

    private void Start()
    {
        ResetButtonUI.SetActive(false);
        ResetButtonOpen = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(GameManager.GM.ocrlb))
        {
            if (!ResetButtonOpen)
            {
                OpenResetButton();
                FindObjectOfType<GameManager>().ingame = false;
                Cursor.visible = true;
            }
            else
            {
                CloseResetButton();
                FindObjectOfType<GameManager>().ingame = true;
                Cursor.visible = false;
            }
        }
    }

    public void ResetLevel()
    {
        FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
        FindObjectOfType<Fade>().FadeToSameLevel();
    }
}
