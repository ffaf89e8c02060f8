/*
 * Runs the round's on-screen display. StartGame shows a 3-2-1-GO countdown, then enables play and
 * sets MainGame.started; after that, Update counts cass down once per second and shows the
 * dragon's hp as a percentage. GameEnd reads cass to rate the round.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class MainCanvas : MonoBehaviour {

    public UILabel startTime;
    public UILabel time;
    public GameObject hp;
    public GameObject gameEngine;
    public GameObject game;
    public GameObject joy;
    MainGame gameEngineSC;
    public float cass = 120;
    int seconds;
    int minutes;
    float lastTick;
    bool timeUp;

    void Start()
    {
        gameEngineSC = gameEngine.GetComponent<MainGame>();
    }

	// Update is called once per frame
	void Update () {
        // Ticks once for each second of wall time past the last tick. It starts counting at GO.
        if((Time.time - lastTick) > 1.0f && !timeUp && gameEngineSC.started)
        {
            // Counts whole seconds, so 75 left shows 1:15; at zero it clamps and sets timeUp,
            // which stops further ticks.
            cass--;
            seconds = (int)(cass % 60);
            minutes = (int)(cass / 60);
            if (cass <= 0.0f)
            {
                cass = 0;
                timeUp = true;
            }
            time.text = string.Format("{0:0}:{1:00}", minutes, seconds);
            lastTick = Time.time;
        }
        // Hp above MaxHp is shown as 100/100; otherwise the percentage is truncated, so 45 of 60
        // shows 75/100.
        if((float)gameEngineSC.GetDrake().hp / gameEngineSC.MaxHp() > 1.0f)
        {
            hp.GetComponent<UILabel>().text = "100/100";
        }
        else
        {
            hp.GetComponent<UILabel>().text = ((int)((float)gameEngineSC.GetDrake().hp / gameEngineSC.MaxHp() * 100.0f)).ToString() + "/100";
        }
    }

    public IEnumerator StartGame()
    {
        game.SetActive(false);
        startTime.text = "3";
        yield return new WaitForSeconds(1.0f);
        startTime.text = "2";
        yield return new WaitForSeconds(1.0f);
        startTime.text = "1";
        yield return new WaitForSeconds(1.0f);
        startTime.text = "GO!";
        game.SetActive(true);
        joy.SetActive(true);
        gameEngine.GetComponent<MainGame>().started = true;
        // Setting lastTick at GO makes the first tick come one second after GO rather than at
        // once.
        lastTick = Time.time;
        yield return new WaitForSeconds(0.5f);
        startTime.text = string.Empty;
    }
}
