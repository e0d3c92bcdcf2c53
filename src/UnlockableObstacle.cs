/*
 * Every frame, hides this object while the scene's UnlockableObstacleTrigger reports obstacles
 * unlocked, and shows it otherwise.
 */
using UnityEngine;

public class UnlockableObstacle : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<UnlockableObstacleTrigger>().obstaclesunlocked)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
