/*
 * Handles the first gold pickup of level 20. On contact with the player, it counts the gold only
 * if none has been collected yet, and triggers the p1top2 camera move whether or not the gold
 * counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold1 : MonoBehaviour
{
    
    public Animator cameraanimator;
    public Text goldcollected;


    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // Requiring 0 keeps a repeat visit from raising the count; the second and third
            // pickups check for 1 and 2 in turn.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 0)
            {
                //Immobilize player
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 1);
                goldcollected.text = "Gold Collected: 1/3";
                cameraanimator.SetTrigger("p1top2");
            }
            else
            {
                cameraanimator.SetTrigger("p1top2");
            }

        }


    }
}
