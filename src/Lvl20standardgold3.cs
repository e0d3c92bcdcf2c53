/*
 * Handles the last gold pickup of level 20. On contact with the player, it raises the count to 3
 * only after the first two, then fades to the next level whether or not the gold counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold3 : MonoBehaviour
{

    
    public Text goldcollected;

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // Requiring 2 keeps the total at 3 or below and enforces the pickup order.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 2)
            {
                //Immobilize player
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 3);
                goldcollected.text = "Gold Collected: 3/3";
                FindObjectOfType<Fade>().FadeToNextLevel();
            }
            else
            {
                FindObjectOfType<Fade>().FadeToNextLevel();
            }

        }


    }
}
