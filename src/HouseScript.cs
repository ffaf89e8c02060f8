/*
 * Tracks a house's hit points, starting from MainGame.houseHp, and subtracts the current dragon's
 * damage for each collision or trigger with a Projectile or Fire object. At zero or below it plays
 * its sound, waits two seconds, hides itself, shows destroyedHouse if one is set, and reports to
 * MainGame through HouseDestroying.
 */
using UnityEngine;
using System.Collections;

public class HouseScript : MonoBehaviour {

    public GameObject destroyedHouse;

    GameObject game;
    int hp;

    void Start()
    {
        game = GameObject.FindGameObjectWithTag("Game");
        hp = game.GetComponent<MainGame>().houseHp;
    }

    void OnCollisionEnter(Collision col)
    {
        StartCoroutine(Coll(col.gameObject));
    }

    void OnTriggerEnter(Collider other)
    {
        StartCoroutine(Coll(other.gameObject));
    }

    IEnumerator Coll(GameObject other)
    {
        if (other.tag == "Projectile" || other.tag == "Fire")
        {
            hp -= GameScript.dragon.GetComponent<Dragon>().damage;
            if (hp <= 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
                yield return new WaitForSeconds(2.0f);
                gameObject.SetActive(false);
                if (destroyedHouse != null)
                {
                    destroyedHouse.SetActive(true);
                }
                game.GetComponent<MainGame>().HouseDestroying();
            }
        }
    }
}
