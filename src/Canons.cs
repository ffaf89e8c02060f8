/*
 * Runs a stationary cannon that turns its aiming part toward the dragon and fires a physics ball
 * at it on a fixed interval while the dragon is in range. Start caches health, launch force and
 * the dragon from scene objects. Update aims, counts down, fires and refreshes the health bar.
 * Hits from projectiles and fire lower health through one handler. The first drop to zero or below
 * reports the loss to the game and runs the explosion, which hides the turret later.
 */
using UnityEngine;

public class Canons : MonoBehaviour {
    public GameObject hps;
    public int shootingDistance;
    public GameObject spawnPoint;
    public int hp;
    public GameObject ball;
    public GameObject lookingTarget;
    public int shootingTime;
    public GameObject FireCannon;
    public GameObject destroyObject;
    
    protected GameObject projectile;

    private int force;
    private int maxHp;
    private bool isDead;
    private GameObject game;
    protected GameObject dragon;
    /// <summary>
    /// Contact time is summed over every lingering trigger contact and reset after each damage
    /// tick.
    /// </summary>
    private float fireTime;
    protected float shotTimer;
    public GameObject muzzle;

    // Use this for initialization
    void Start()
    {
        game = GameObject.FindGameObjectWithTag("Game");
        hp = game.GetComponent<MainGame>().canonsHp;
        maxHp = hp;
        force = game.GetComponent<MainGame>().force;
		dragon = GameObject.FindGameObjectWithTag("Dragon");
        shotTimer = shootingTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameScript.shooting && !isDead)
        {
            float dis = Vector3.Distance(gameObject.transform.position, GameScript.dragon.transform.position);

            lookingTarget.transform.LookAt(dragon.transform);
            

            shotTimer -= Time.deltaTime;

            if ((dis < shootingDistance) && (!game.GetComponent<MainGame>().GetEnd()) && (shotTimer < 0))
            {
                gameObject.GetComponent<AudioSource>().Play();
                shotTimer = shootingTime;
                projectile = Instantiate(ball, spawnPoint.transform.position, lookingTarget.transform.rotation);
                projectile.GetComponent<Rigidbody>().velocity = lookingTarget.transform.TransformDirection(Vector3.forward * force);
                Destroy(projectile, 10);
                if(muzzle != null)
                    muzzle.SetActive(true);
            }
            // Example: hp 50 with maxHp 200 gives a slider value of 0.25. The bar refreshes only
            // while shooting and not dead.
            hps.GetComponent<UISlider>().sliderValue = (float)hp / maxHp;
        }
    }

    void Explosion()
    {
        if (destroyObject == null)
        {
            lookingTarget.GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {
            destroyObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        FireCannon.SetActive(true);
        hps.SetActive(false);
        // The string must match hideTurret exactly for the delayed call to run.
        Invoke("hideTurret", 8f);
    }


    void hideTurret()
    {
        lookingTarget.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        Coll(other.gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        Coll(col.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        fireTime += Time.deltaTime;
        if (fireTime > 2)
        {
            Coll(other.gameObject);
            fireTime = 0;
        }
    }

    private void Coll(GameObject other)
    {
        if (other.tag == "Fire" || other.tag == "Projectile")
        {
            if (other.tag == "Fire")
                hp -= GameScript.dragon.GetComponent<Dragon>().damage / 2;
            else
            {
                hp -= GameScript.dragon.GetComponent<Dragon>().damage;
            }

            if (hp <= 0 && !isDead)
            {
                // isDead limits CannonDestroying and Explosion to one call each, though later hits
                // still lower hp.
                isDead = true;
                game.GetComponent<MainGame>().CannonDestroying();
                Explosion();
            }
        }
    }
}
