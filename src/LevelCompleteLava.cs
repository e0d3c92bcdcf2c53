/*
 * Starts the level-complete sequence when an object named Player touches this, as long as the
 * player can still move and no effect sound is playing. The sequence plays the sound, triggers the
 * fade and freezes the player.
 */
using UnityEngine;

public class LevelCompleteLava : MonoBehaviour
{
    private void OnCollisionEnter(Collision collisionInfo)
    {
        
        if (collisionInfo.collider.name == "Player" && GameObject.Find("Player").GetComponent<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
                
                FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
                FindObjectOfType<Fade>().FadeToNextLevel();
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
        }

            
      

    }
}
