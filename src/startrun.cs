/*
 * A persistent singleton whose first Awake resets "startrun" to 0, so SettingsMenuChanges.Start
 * runs its setup once per launch. It also hides Startrun.
 */
using UnityEngine;

public class startrun : MonoBehaviour
{
    public static startrun instance;
    public GameObject Startrun;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        PlayerPrefs.SetInt("startrun",0);

        Startrun.SetActive(false);
    }
}
