/*
 * Keeps one instance across scene loads; any later copy destroys its own object and returns before
 * DontDestroyOnLoad.
 */
using UnityEngine;

public class canvassettings : MonoBehaviour
{
    public static canvassettings instance;

    private void Awake()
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
