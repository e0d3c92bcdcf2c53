/*
 * Keeps the first instance alive across scene loads and destroys any later copy, so only one
 * object carrying this persists.
 */
using UnityEngine;

public class audiomanagers : MonoBehaviour
{
    public static audiomanagers instance;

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
    }
}
