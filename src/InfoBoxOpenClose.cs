/*
 * Toggles an info panel with the player's bound info key. The key is read from GameManager.GM each
 * frame, so a rebind takes effect without reloading.
 */
using UnityEngine;

public class InfoBoxOpenClose : MonoBehaviour
{
    public GameObject InfoBoxUI;
    /// <summary>
    /// Static, so every instance shares one open state; Start resets it to closed in each scene.
    /// </summary>
    public static bool InfoBoxOpen = false;


   public void OpenInfoBox()
    {
        
        InfoBoxUI.SetActive(true);
        InfoBoxOpen = true;
    }

    public void CloseInfoBox()
    {
        
        InfoBoxUI.SetActive(false);
        InfoBoxOpen = false;
    }

    public void Start()
    {
        InfoBoxUI.SetActive(false);
        InfoBoxOpen = false;
    }


    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(GameManager.GM.ocib))
        {
            if (InfoBoxOpen == false)
            {
                OpenInfoBox();
            }

            else
            {
                CloseInfoBox();
               
                
            }
          
        }
    }
}
