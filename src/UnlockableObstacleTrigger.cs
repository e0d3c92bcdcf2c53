/*
 * Unlocks obstacles once: the first collision from a Player-tagged collider sets
 * obstaclesunlocked, activates every GameObject in buttons and plays the unlock sound.
 * UnlockableObstacle reads the flag.
 */
using UnityEngine;

public class UnlockableObstacleTrigger : MonoBehaviour
{
    public bool obstaclesunlocked;
    public GameObject[] buttons;

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Player" && !obstaclesunlocked)
        {
            Debug.Log("obstacles unlocked");
            obstaclesunlocked = true;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetActive(true);
            }
            FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
        }
    }
}
