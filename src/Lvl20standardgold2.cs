/*
 * Handles the second gold pickup of level 20. On contact with the player, it counts the gold only
 * if exactly one has been collected, and triggers the p2top3 camera move whether or not it
 * counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold2 : MonoBehaviour
{
    public Animator cameraanimator;
    public Text goldcollected;


    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // Requiring 1 means this gold counts only after the first, and touching it again
            // leaves the total unchanged.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 1)
            {
                //Immobilize player
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 2);
                goldcollected.text = "Gold Collected: 2/3";
                cameraanimator.SetTrigger("p2top3");
            }
            else
            {
                cameraanimator.SetTrigger("p2top3");
            }

        }


    }
}
