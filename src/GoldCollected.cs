/*
 * Shows the bonus gold count out of 3 only on build index 20. GoldCheck runs the level-complete
 * sequence: sound, fade trigger, then freezing the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoldCollected : MonoBehaviour
{
    void Awake()
    {
        //Disable visibility of gold on main menu
        if (SceneManager.GetActiveScene().buildIndex == 20)
        {
            gameObject.GetComponent<Text>().enabled = true;
            // The count comes from bonusgoldstandard, which the level 20 gold pickups raise in
            // order.
            gameObject.GetComponent<Text>().text = "Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard") + "/3";
        }
        else
        {
            gameObject.GetComponent<Text>().enabled = false;
        }
      
    }

    public void GoldCheck()
    {
        FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
        FindObjectOfType<Fade>().FadeToNextLevel();
        FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
    }

   

}
