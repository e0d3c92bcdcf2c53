/*
 * Unlocks the lava pack button once the saved standard progress passes 5. Start is public so the
 * stats screen can re-run it after a reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class PackSelecter : MonoBehaviour
{
    public Button lavaplay;

    public void Start()
    {
        
        // Finishing level 5 raises levelreachedstandard to 6, which unlocks the button.
        if (PlayerPrefs.GetInt("levelreachedstandard") > 5)
        {
            lavaplay.interactable = true;
        }
        else
        {
            lavaplay.interactable = false;
            lavaplay.GetComponentInChildren<TMP_Text>().text = "Complete level 5 of Standard Pack";
            
        }
    }
   
}
