/*
 * Shows lifetime stats from PlayerPrefs on a stats screen and resets them behind a confirmation
 * panel. ResetStats toggles the panel. Yes writes the starting values back, closes the panel and
 * re-runs Start so the labels and the pack button reflect the reset, while No just closes it.
 */
using UnityEngine;
using TMPro;

public class Cuberobberstats : MonoBehaviour
{
    public TMP_Text totalbonusgoldcollected;
    public TMP_Text totallevelscompleted;
    
    public GameObject confirmationUI;
    public bool confirmationUIopen = false;
    
    void Start()
    {
        PlayerPrefs.GetInt("levelreachedstandard", 1);
        PlayerPrefs.GetInt("levelscompleted", 0);
        PlayerPrefs.GetInt("bonusgoldstandard", 0);
        PlayerPrefs.GetInt("levelreachedlava", 1);
        confirmationUI.SetActive(false);
        confirmationUIopen = false;

        // Re-evaluates whether the lava pack button is unlocked from the saved standard progress.
        FindObjectOfType<PackSelecter>().Start();

        
        

        totalbonusgoldcollected.text = "Total Bonus Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard");
        totallevelscompleted.text =  "Total Levels Completed: " + PlayerPrefs.GetInt("levelscompleted");
    }

    public void ResetStats()
    {
        // A second press while the panel is open acts as No.
        if (confirmationUIopen == true)
        {
            No();
        }
        else
        {
            confirmationUI.SetActive(true);
            confirmationUIopen = true;
        }
        
    }

    public void Yes()
    {
        // Setting standard progress back to 1 leaves the lava pack locked, since PackSelecter
        // needs more than 5.
        PlayerPrefs.SetInt("levelreachedstandard", 1);
        PlayerPrefs.SetInt("levelscompleted", 0);
        PlayerPrefs.SetInt("bonusgoldstandard", 0);
        PlayerPrefs.SetInt("levelreachedlava", 1);
        confirmationUI.SetActive(false);
        confirmationUIopen = false;
        Start();

        FindObjectOfType<PackSelecter>().Start();
    }

    public void No()
    {
        confirmationUI.SetActive(false);
        confirmationUIopen = false;
    }


}
