using UnityEngine;

public class Lvl20standardcamera : MonoBehaviour
{
    public Transform player;


    /// <summary>
    /// Moves the player from the first section of level 20 to the second, ending any running button
    /// timer first so it does not keep counting in the new section.
    /// </summary>
    public void p1top2()
    {
        //sets both timers inactive unless in use
        if (FindObjectOfType<ButtonTrigger>().timeractive == true)
        {
            // Runs the flash-and-relock sequence straight away so the button obstacle is shown
            // again.
            FindObjectOfType<ButtonTrigger>().StartEndCoroutine();
        }
        
        //Reset player velocity
        FindObjectOfType<PlayerMovement>().Respawnvoid();
        //Change player position and camera position
        player.position = new Vector3(100.0f, 1.0f, 0.0f);
        player.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Moves the player from the second section to the third; this section has no timer to stop.
    /// </summary>
    public void p2top3()
    {
        //Reset player velocity
        FindObjectOfType<PlayerMovement>().Respawnvoid();
        //Change player position and camera position
        player.position = new Vector3(100.0f, 1.0f, 100.0f);
        player.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

    }

}
