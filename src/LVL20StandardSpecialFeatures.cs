/*
 * Spawns a guard prefab every 0.3 seconds for as long as this object exists. Each guard gets a
 * random rotation, a height of 20 units and a random x from 83 to 116.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LVL20StandardSpecialFeatures : MonoBehaviour
{
    

    public GameObject guardprefab;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Spawnguards());
    }

    IEnumerator Spawnguards()
    {
        while (true)
        {
            Instantiate(guardprefab, new Vector3(UnityEngine.Random.Range(83,117),20,UnityEngine.Random.Range(17,-17)),UnityEngine.Random.rotation);

            yield return new WaitForSeconds(0.3f);
        }

        
        
        
    }
}
