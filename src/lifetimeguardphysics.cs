/*
 * Destroys each spawned guard after a random whole number of seconds from 3 to 6, since the
 * integer Random.Range excludes 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lifetimeguardphysics : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GuardLifeTime());
    }
    IEnumerator GuardLifeTime()
    {
        
        yield return new WaitForSeconds(Random.Range(3,7));
        
        Destroy(gameObject);
    }
}
