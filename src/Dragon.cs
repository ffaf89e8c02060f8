using UnityEngine;

/// <summary>
/// The player's dragon: id indexes GameScript.experiencesDragons, damage is what its fire and
/// projectiles deal, and every enemy ball that hits it takes MainGame's ballDamage from hp.
/// </summary>
public class Dragon : MonoBehaviour {
    public int id;
    public int damage;
    public int hp;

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
        if (other.tag == "Ball")
            hp -= GameObject.FindGameObjectWithTag("Game").GetComponent<MainGame>().ballDamage;
    }
}
