/*
 * Drives an archer enemy that walks along a spline, stops to shoot arrows at the dragon when it is
 * in range, and dies on its first hit by a projectile or fire. Update counts down the shot timer
 * and either starts the shooting coroutine or lets the archer walk. The coroutine aims, waits out
 * the draw animation, launches the arrow and then waits out the recovery animation. The death flag
 * set by the hit handler is checked by Update, by the coroutine before spawning, and by OnEnable.
 */
using FluffyUnderware.Curvy;
using UnityEngine;
using System.Collections;

public class BowmansScript : Canons
{
    public GameObject fire;
    private GameObject game;
    private bool death;
    /// <summary>
    /// Set to true when a shot starts and back to false only once the dragon is out of range, so
    /// the archer stays put between shots.
    /// </summary>
    private bool playing;
    public int burningTime;

    // Use this for initialization
    void Start()
    {
        game = GameObject.FindGameObjectWithTag("Game");
        // hp is loaded here but this class's hit handler never reads it, so a single hit kills.
        hp = game.GetComponent<MainGame>().bowMansHp;
        shotTimer = shootingTime;
    }

    void OnEnable()
    {
        if (death)
            GetComponent<Animation>().enabled = false;
        else
            GetComponent<Animation>().enabled = true;
    }

    void OnCollisionEnter(Collision col)
    {
        Coll(col.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        Coll(other.gameObject);
    }

    private void Coll(GameObject other)
    {
        if (other.tag == "Projectile" || other.tag == "Fire")
        {
            if (!death)
            {
                game.GetComponent<MainGame>().BowmanDestroying();
                GetComponent<FollowSpline>().enabled = false;
                death = true;
                GetComponent<Animation>().Play("death");
                StartCoroutine(Wait());
            }            
        }
    }

    void Update()
    {
         if (GameScript.shooting && !death)
        {
            float dis = Vector3.Distance(transform.position, GameScript.dragon.transform.position);

            shotTimer -= Time.deltaTime;

            if (dis >= shootingDistance)
                playing = false;

            // Example: with shootingTime 3 and the dragon in range, the countdown drops below zero
            // about every 3 seconds, and each time one shot coroutine starts.
            if ((dis < shootingDistance) && (!game.GetComponent<MainGame>().GetEnd()) && (shotTimer < 0))
            {
                playing = true;
                shotTimer = shootingTime;
                StartCoroutine(WaitForAnimation(gameObject.GetComponent<Animation>()));
            }
            else
            {
                if (!playing)
                {
                    GetComponent<Animation>().Play("walk");
                    GetComponent<FollowSpline>().enabled = true;
                }
            }
        }
    }

    IEnumerator Wait()
    {
        GetComponent<Animation>().Play("death");
        yield return new WaitForSeconds(
           burningTime
        );
    }

    IEnumerator WaitForAnimation(Animation animation)
    {
        GetComponent<FollowSpline>().enabled = false;
        transform.LookAt(GameScript.dragon.transform);
        if (!death)
        { 
            GetComponent<Animation>().Play("bow");
        }
        // The arrow is spawned after the draw animation ends, unless the archer died during it.
        yield return new WaitForSeconds(animation["bow"].length);
        if (death)
            yield break;
        GetComponent<AudioSource>().Play();
        GameObject arrow = projectile = Instantiate(ball, spawnPoint.transform.position, Quaternion.identity);
        projectile.transform.LookAt(GameScript.dragon.transform);
        // The velocity follows the archer's forward direction, which the LookAt at the start of
        // this coroutine turned toward the dragon, not the arrow's rotation.
        projectile.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * game.GetComponent<MainGame>().force);
        if (!death)
        {
            GetComponent<Animation>().Play("idle_break");
        }
        yield return new WaitForSeconds(animation["idle_break"].length);
        // The shared field may hold a newer shot's arrow by now, so this shot's own arrow is destroyed.
        Destroy(arrow, 10f);
    }
}
