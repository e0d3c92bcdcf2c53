/*
 * Runs a timed unlock when the player stops touching this object: the linked obstacle is hidden,
 * and the timer text counts down from time one second at a time. Then the timer flashes and the
 * obstacle returns. Update copies buttonobstaclesunlocked onto the obstacle every frame, so the
 * coroutines only need to change that flag. Outside code can cut the countdown short through
 * StartEndCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ButtonTrigger : MonoBehaviour
{
    

    /// <summary>
    /// True only while the countdown loop runs; other scripts read it to decide whether to end the
    /// timer early.
    /// </summary>
    public bool timeractive;
    public GameObject buttonobstacle;
    bool buttonobstaclesunlocked;

    public int time;
    private int timeremaining;
    public Text timer;

    private float flashtime = 0.2f;

    // Update is called once per frame
    void Update()
    {
        if (buttonobstaclesunlocked == false)
        {
            buttonobstacle.SetActive(true);
        }
        else
        {
            buttonobstacle.SetActive(false);
        }
    }

    public void StartEndCoroutine()
    {
        // End stops all coroutines on this component when it finishes, which also halts a
        // countdown still in progress.
        StartCoroutine(End());
    }

    void OnCollisionExit(Collision collision)
    {
        // Only leaving contact counts, and only while locked, so a second exit during the
        // countdown starts nothing new.
        if (collision.collider.tag == "Player" && buttonobstaclesunlocked == false)
        {
            StartCoroutine(UnlockButtonObstacles());
            
            

        }
       
    }

    
    IEnumerator UnlockButtonObstacles()
    {
        FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
        timeractive = true;

        Debug.Log("button hit");
        buttonobstaclesunlocked = true;
        timer.enabled = true;
        timeremaining = time;
        timer.text = timeremaining.ToString();

        // Each pass waits one second, so time 5 shows 5, 4, 3, 2, 1, 0 over five seconds.
        for (int i = 0; i < time;i++)
            {
                FindObjectOfType<audiomanagerEffects>().Play("Timer");
                yield return new WaitForSeconds(1);
                
                timeremaining = timeremaining -1;
                timer.text = timeremaining.ToString();
                
            }

        timeractive = false;
        StartCoroutine(End());
        
    }
    IEnumerator End()
    {
        FindObjectOfType<audiomanagerEffects>().Play("TimerEnd");
        // Five rounds of two 0.2 second waits flash the timer for two seconds and leave it hidden.
        for (int i = 0; i < 5;i++)
        {

            yield return new WaitForSeconds(flashtime);
            timer.enabled = true;
            yield return new WaitForSeconds(flashtime);
            timer.enabled = false;
            
        }

        buttonobstaclesunlocked = false;
        // Stops UnlockButtonObstacles if End was started early; the sound below still plays
        // because this step carries on.
        StopAllCoroutines();
        FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
        
    }


}
