using UnityEngine;

/// <summary>
/// Runs a level's round: counts its targets, starts the countdown, and ends the round once, when
/// every target is destroyed or the dragon has no hp left.
/// </summary>
public class MainGame : MonoBehaviour {
    public int canonsHp;
    public int bowMansHp;
    public int houseHp;
    public int force;
    public int numberOfLevel;
    public int ballDamage;
    public bool started;
    public MainCanvas mainCanvas;
    public GameEnd gameEnd;
    public InitializingChar rider;

    int targets;
    int destroyed;
    int maxHp;
    bool end;

    void Start()
    {
        maxHp = DragonHp();
        // Counted before StartGame deactivates the world; archers are Canons too.
        targets = FindObjectsOfType<Canons>().Length + FindObjectsOfType<HouseScript>().Length;
        rider.Init();
        StartCoroutine(mainCanvas.StartGame());
    }

    public void CannonDestroying()
    {
        destroyed++;
    }

    public void BowmanDestroying()
    {
        destroyed++;
    }

    public void HouseDestroying()
    {
        destroyed++;
    }

    void Update()
    {
        if (!end && (destroyed >= targets || DragonHp() <= 0))
        {
            end = true;
            gameEnd.End(GameScript.dragon, numberOfLevel);
        }
        GameScript.shooting = started && !end;
    }

    public bool GetEnd()
    {
        return end;
    }

    /// <summary>
    /// The destroyed share of the targets, in percent.
    /// </summary>
    public float Calculate()
    {
        return destroyed * 100.0f / targets;
    }

    public int DragonHp()
    {
        return GetDrake().hp;
    }

    public Dragon GetDrake()
    {
        return GameScript.dragon.GetComponent<Dragon>();
    }

    public int MaxHp()
    {
        return maxHp;
    }
}
