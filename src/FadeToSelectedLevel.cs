/*
 * Sets GameManager's fadecomplete flag so a pending selected-level load can go ahead.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeToSelectedLevel : MonoBehaviour
{
    public void FadeComplete()
    {
        FindObjectOfType<GameManager>().FadeComplete();
    }
       

    
}
