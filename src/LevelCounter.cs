/*
 * Rewrites the level label every frame from the active build index and the saved pack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCounter : MonoBehaviour
{
    public Text textlevel;

    void Update()
    {
        string currentpack = PlayerPrefs.GetString("currentpack");

        if (currentpack == "Standard")
        {
            int currentlvl = SceneManager.GetActiveScene().buildIndex;
            textlevel.text = "Current Level: " + currentlvl.ToString();
        }
        if (currentpack == "Lava")
        {
            int currentlvl = SceneManager.GetActiveScene().buildIndex;
            // Lava levels start 21 build indices in, so build index 25 shows as level 4.
            currentlvl = currentlvl - 21;
            textlevel.text = "Current Level: " + currentlvl.ToString();
        }
    }
}
