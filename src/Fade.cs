/*
 * Wraps the fade animator: the fade methods only set animator triggers, while LevelComplete and
 * RestartLevel hand the actual scene change to GameManager.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{

    public Animator animator;

    public void FadeToNextLevel()
    {
        animator.SetTrigger("FadeOut");

    }

    public void LevelComplete()
    {
        FindObjectOfType<GameManager>().LevelComplete();
    }

    public void FadeToSameLevel()
    {
        animator.SetTrigger("FadeSameLevel");

    }

    public void RestartLevel()
    {
        FindObjectOfType<GameManager>().RestartLevel();
    }
}
