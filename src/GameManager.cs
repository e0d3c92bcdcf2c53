/*
 * Holds session-wide state: the static GM reference that other scripts use for key bindings,
 * whether the scene counts as gameplay, and scene transitions. Awake reads the saved bindings and
 * classifies the scene, Start sets jumping by pack, and Update hides the cursor during play.
 * Finishing a level advances the saved progress for the current pack and loads the next build
 * index. Selecting a level fires a fade and waits on FadeComplete before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public bool ingame;
    public Animator animator;
    public bool fadecompletecheckrunning;
    public bool fadecomplete = false;

    public static GameManager GM;

    public KeyCode forward { get; set; }
    public KeyCode back { get; set; }
    public KeyCode left { get; set; }
    public KeyCode right { get; set; }
    public KeyCode jump { get; set; }
    public KeyCode pauseresume { get; set; }
    public KeyCode ocib { get; set; }
    public KeyCode ocrlb { get; set; }

    void Awake()
    {
        // The first instance becomes GM; any later one destroys its object.
        if (GM == null)
        {
            GM = this;
        }
        else if(GM != null)
        {
            Destroy(gameObject);
        }
        

        // Build index 0 and the two named end scenes are menus; every other scene is gameplay.
        if (SceneManager.GetActiveScene().buildIndex != 0 && SceneManager.GetActiveScene().name != "EndMenu" && SceneManager.GetActiveScene().name != "LVL20StandardEnd")
        {
            ingame = true;
        }
        else
        {
            ingame = false;
        }

        // Bindings are stored as KeyCode names and parsed back. A missing entry falls back to the
        // default shown, and a stored name that is not a KeyCode makes Enum.Parse throw.
        forward = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("forwardkey", "W"));
        back = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("backkey", "S"));
        left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("leftkey", "A"));
        right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rightkey", "D"));
        jump = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("jumpkey", "Space"));
        pauseresume = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pauseresumekey", "Escape"));
        ocib = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocibkey", "I"));
        ocrlb = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocrlbkey", "R"));


    }

    void Start()
    {
        if (ingame == true)
        {
            // The saved pack decides jumping: off for Standard, on for Lava; any other value
            // leaves the player's setting unchanged.
            if (PlayerPrefs.GetString("currentpack") == "Standard")
            {
                FindObjectOfType<PlayerMovement>().playercanjump = false;
            }
            if (PlayerPrefs.GetString("currentpack") == "Lava")
            {
                FindObjectOfType<PlayerMovement>().playercanjump = true;

            }
        }
    }

    void Update()
    {
        // Holding the right mouse button shows the cursor during play.
        if (ingame == true && Input.GetMouseButton(1) == false)
        {
            Cursor.visible = false;
        }
        else
        {
            Cursor.visible = true;
        }
    }

    public void RestartLevel()
    {
        // Resets the player's movement flags before reloading the same build index.
        GameObject.Find("Player").GetComponent<PlayerMovement>().playercanmove = true;
        GameObject.Find("Player").GetComponent<PlayerMovement>().playerdieing = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LevelComplete()
    {
        if (PlayerPrefs.GetString("currentpack") == "Standard")
        {
            LevelCompleteStandard(); 
        }
        
        else if (PlayerPrefs.GetString("currentpack") == "Lava")
        {
            LevelCompleteLava();
        }

        

    }

    public void LevelCompleteLava()
    {
        int lvlreached = PlayerPrefs.GetInt("levelreachedlava");
        
        // Lava levels sit 21 build indices after their level number, so levelreachedlava 3 maps to
        // build index 24.
        int lastlvlofpack = lvlreached + 21;
        
        int levelscomplete = PlayerPrefs.GetInt("levelscompleted");

        // Progress only advances when the furthest unlocked level is beaten; replaying an earlier
        // level just moves on.
        if (SceneManager.GetActiveScene().buildIndex == lastlvlofpack)
        {

            PlayerPrefs.SetInt("levelreachedlava", lvlreached + 1);
            PlayerPrefs.SetInt("levelscompleted", levelscomplete + 1);
        }
        PlayerPrefs.Save();


        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void LevelCompleteStandard()
    {
        int lvlreached = PlayerPrefs.GetInt("levelreachedstandard");

        int levelscomplete = PlayerPrefs.GetInt("levelscompleted");

        // Standard levels use their build index as the level number. With levelreachedstandard 4,
        // finishing build index 4 unlocks level 5 and adds one completed level.
        if (SceneManager.GetActiveScene().buildIndex == lvlreached)
        {

            PlayerPrefs.SetInt("levelreachedstandard", lvlreached + 1);
            PlayerPrefs.SetInt("levelscompleted", levelscomplete + 1);
        }
        PlayerPrefs.Save();


        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void BackToMainMenuFromFinish()
    {
        SceneManager.LoadScene(0);
        Cursor.visible = true;
    }

    public void FadeComplete()
    {
        // WaitUntilAnimationFinish checks this flag every frame before loading the chosen level.
        fadecomplete = true;
    }

    IEnumerator WaitUntilAnimationFinish(int level)
    {
        while (true)
        {
            if (fadecomplete == true)
            {
                SceneManager.LoadScene(level);
                ingame = true;
                Cursor.visible = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    

    public void LoadSelectedLevel(int level)
    {
        // Until FadeComplete sets fadecomplete, the coroutine below only waits a frame at a time.
        animator.SetTrigger("FadeToSelectedLevel");
        StartCoroutine(WaitUntilAnimationFinish(level));


    }

    public void LoadPack(string pack)
    {
        // Read back by Start, LevelComplete and LevelCounter to pick the behaviour for each pack.
        PlayerPrefs.SetString("currentpack", pack);
    }
    
}
