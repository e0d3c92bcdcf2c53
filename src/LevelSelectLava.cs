/*
 * Each frame disables every button whose level is past levelreachedlava; with 2 reached, buttons
 * for level 3 onward become non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectLava : MonoBehaviour
{
    
    public Button[] levelbuttons;
    
    void Update()
    {
        int currentlvlreached = PlayerPrefs.GetInt("levelreachedlava");

        for (int i = 0; i < levelbuttons.Length; i++)
        {
            if (i+1>currentlvlreached)
            {
                levelbuttons[i].interactable = false;
            }
        }
    }

}
