/*
 * Moves a physics-driven player from keyboard input and handles its death and respawn. FixedUpdate
 * applies forces for the keys bound on GameManager.GM, pulls the player down harder while falling,
 * and restarts the level once the player drops below y = -5. Update checks for ground with a
 * downward raycast. When the body is nearly still, Update also freezes it as kinematic, swaps to
 * material 1 and sets playerinvisible, and OnCollisionStay reads that flag before letting guard or
 * lava contact start PlayerDie. PlayerRespawn runs from Start or Respawnvoid; it locks movement,
 * resets velocity and rotation, flashes, and then unlocks. playercanmove gates both input and the
 * stillness logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;
    /// <summary>
    /// Used as indices 0 to 3: 0 is the normal look, 1 is shown while still, 2 flashes during death
    /// and 3 flashes during respawn, so the array needs at least four entries.
    /// </summary>
    public Material[] material;
    Renderer matrenderer;

    /// <summary>
    /// Update treats each velocity axis at or below this magnitude as stopped.
    /// </summary>
    float zerovelocity = 0.01f;
    /// <summary>
    /// The fraction of gravity added on each physics step while falling. With the default gravity
    /// of -9.81, y velocity gains about -9.32 × dt more per step, so the fall accelerates nearly
    /// twice as fast.
    /// </summary>
    float fallmultiplier = 0.95f;

    public bool playerinvisible;
    /// <summary>
    /// Set by PlayerDie so that repeated OnCollisionStay calls start only one death coroutine.
    /// </summary>
    public bool playerdieing;
    public bool playerrespawning;
    public bool playercanmove;
    /// <summary>
    /// Latches the fall-out restart so it fires only once; PlayerRespawn clears it.
    /// </summary>
    bool playerbelow5;

    /// <summary>
    /// Not set in this class, but it must be true for the jump key to do anything.
    /// </summary>
    public bool playercanjump;
    public bool playerisjumping;

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step. At the default 0.02 s, a held move key
    /// adds 1000 × 0.02 = 20 force units per step, and a jump adds 15000 × 0.02 = 300.
    /// </summary>
    float Force = 1000f;
    float JumpForce = 15000f;

    /// <summary>
    /// A public entry so other scripts can rerun the respawn sequence, which must run as a
    /// coroutine on this component.
    /// </summary>
    public void Respawnvoid()
    {
        StartCoroutine(PlayerRespawn());
    }

    // Start is called before the first frame update
    void Start()
    {
        matrenderer = GetComponent<Renderer>();
        matrenderer.enabled = true;
        matrenderer.sharedMaterial = material[0];

        // The player starts unable to move until the respawn flash finishes.
        StartCoroutine(PlayerRespawn());
    }

    void FixedUpdate()
    {
        if (Input.GetKey(GameManager.GM.right) && playercanmove)
        {
            // A kinematic body ignores AddForce, so every input first undoes the freeze that
            // Update applies when the player is still.
            rb.isKinematic = false;
            rb.AddForce(Force * Time.deltaTime, 0, 0);
        }
        if (Input.GetKey(GameManager.GM.left) && playercanmove)
        {
            rb.isKinematic = false;
            rb.AddForce(-Force * Time.deltaTime, 0, 0);
        }
        if (Input.GetKey(GameManager.GM.forward) && playercanmove)
        {
            rb.isKinematic = false;
            rb.AddForce(0, 0, Force * Time.deltaTime);
        }
        if (Input.GetKey(GameManager.GM.back) && playercanmove)
        {
            rb.isKinematic = false;
            rb.AddForce(0f, 0, -Force * Time.deltaTime);
        }
        // A jump needs the ground raycast to hit and vertical speed under 0.1. Holding the key at
        // the apex of a jump, where vertical speed is near 0, does nothing because the ray misses.
        if (Input.GetKey(GameManager.GM.jump) && playercanmove && playercanjump && !playerisjumping)
        {
            if (Mathf.Abs(rb.velocity.y) < 0.1)
            {
                Debug.Log("jump");
                rb.isKinematic = false;
                rb.AddForce(0, JumpForce * Time.deltaTime, 0 );
            }
        }

        if (rb.velocity.y < 0f)
        {
            rb.velocity += Vector3.up * Physics.gravity.y * fallmultiplier * Time.deltaTime;
        }

        // While another effect sound is playing, the restart waits. playerbelow5 stays false, so
        // the check repeats on later steps until the sound ends.
        if (rb.position.y < -5f && !playerbelow5 && !FindObjectOfType<audiomanagerEffects>().soundisplaying)
        {
            playerbelow5 = true;
            FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
            FindObjectOfType<Fade>().FadeToSameLevel();
        }
    }

    void Update()
    {
        RaycastHit otherCuboidColliderRaycast;
        // The ray runs 0.51 units straight down from the object's position, and any hit counts as
        // grounded.
        if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out otherCuboidColliderRaycast, 0.51f))
        {
            playerisjumping = false;
        }
        else
        {
            playerisjumping = true;
        }

        // All three axes must be within zerovelocity and movement must be allowed. For example,
        // velocity (0.005, 0, 0.02) fails the z check, so the visible state below is restored
        // instead.
        if (Mathf.Abs(rb.velocity.x) <= zerovelocity)
        {
            if (Mathf.Abs(rb.velocity.y) <= zerovelocity)
            {
                if(Mathf.Abs(rb.velocity.z) <= zerovelocity && playercanmove == true)
                {
                    rb.isKinematic = true;
                    matrenderer.sharedMaterial = material[1];
                    playerinvisible = true;
                    return;
                }
            }
        }
        // Skipped while movement is locked, so the death and respawn coroutines keep control of
        // the material.
        if (playercanmove == true)
        {
            rb.isKinematic = false;
            matrenderer.sharedMaterial = material[0];
            playerinvisible = false;
        }

    }

    public void ImmobilizePlayer()
    {
        playercanmove = false;
    }

    /// <summary>
    /// Runs on every frame of contact, so standing still on lava is harmless, but moving clears
    /// playerinvisible and the next call starts PlayerDie.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Guard" && playerinvisible == false && playerdieing == false && !FindObjectOfType<audiomanagerEffects>().soundisplaying)
        {
            StartCoroutine(PlayerDie());
        }

        if (collisionInfo.collider.tag == "Lava" && playerinvisible == false && playerdieing == false  && !FindObjectOfType<audiomanagerEffects>().soundisplaying)
        {
            StartCoroutine(PlayerDie());
        }
    }

    /// <summary>
    /// The death sound is chosen from the stored "currentpack" value. Each pass has five 0.35 s
    /// waits, which is 1.75 s. The fade starts 0.7 s into the first pass.
    /// </summary>
    IEnumerator PlayerDie()
    {
        playercanmove = false;
        playerdieing = true;
        if (PlayerPrefs.GetString("currentpack") == "Lava")
        {
            FindObjectOfType<audiomanagerEffects>().Play("LevelLostLava");
        }
        else
        {
            FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
        }

        for (int i = 0; i < 3; i++)
        {
            matrenderer.sharedMaterial = material[2];
            yield return new WaitForSeconds(.35f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(.35f);
            matrenderer.sharedMaterial = material[2];
            if (i == 0)
            {
                FindObjectOfType<Fade>().FadeToSameLevel();
            }
            yield return new WaitForSeconds(.35f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(.35f);
            matrenderer.sharedMaterial = material[2];
            yield return new WaitForSeconds(.35f);
            matrenderer.sharedMaterial = material[0];
        }
    }

    IEnumerator PlayerRespawn()
    {
        playercanmove = false;
        playerbelow5 = false;
        // Kept invisible during the flash so collisions cannot kill the player. Once playercanmove
        // is true again, Update recalculates the flag.
        playerinvisible = true;
        rb.velocity = new Vector3(0f, 0f, 0f);
        this.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            // Two cycles of 0.3 s + 0.3 s keep the player locked for 1.2 s.
            matrenderer.sharedMaterial = material[3];
            yield return new WaitForSeconds(.3f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(.3f);
        }
        playercanmove = true;
    }
}
