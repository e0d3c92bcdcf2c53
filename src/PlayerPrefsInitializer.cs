using UnityEngine;

public class PlayerPrefsInitializer : MonoBehaviour
{
    void Start()
    {

        // Access PlayerPrefs to ensure initialization
        int initialized = PlayerPrefs.GetInt("PlayerPrefsInitialized");

        // Set default values if PlayerPrefs not initialized
        if (initialized != 1)
        {
            FindObjectOfType<SettingsMenuChanges>().ResetSettingsToDefault();
            FindObjectOfType<Cuberobberstats>().Yes();

            // Mark PlayerPrefs as initialized
            PlayerPrefs.SetInt("PlayerPrefsInitialized", 1);
        }
    }
}
