/*
 * Shows the end-of-round screen. End stops play, rates the round from zero to three stars using
 * the time left on MainCanvas and the dragon's hp, and pops the stars. It then awards experience
 * and saves the level ratings and experience totals to PlayerPrefs. FillExperienceBars and PopStar
 * are coroutines that End starts to animate the result, while Menu and Restart leave by loading a
 * scene. Menu reads the hp captured by End, so End must run first; until then hp is 0 and Menu
 * goes to MenuScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using System;

public class GameEnd : MonoBehaviour {

    public GameObject dragonXP;
    public GameObject charXP;
    public GameObject dragonLvl;
    public GameObject charLvl;
    public GameObject mainCanvas;
    public GameObject gameEngine;
    public GameObject[] stars;
    public GameObject victory;
    public GameObject lost;
    public GameObject controller;
    public UILabel label;
    public int[] levels = new int[30];
    int calculated;
    int dragonExperiences;
    int charExperiences;
    float cass;
    int hp;
    /// <summary>
    /// Set in Awake from MainCanvas.cass before the countdown ticks, so it holds the full round
    /// length that the star thresholds scale against.
    /// </summary>
    float startTime;

    void Awake()
    {
        cass = mainCanvas.GetComponent<MainCanvas>().cass;
        startTime = cass;
        gameObject.SetActive(false);
    }

    public void End(GameObject oldDragon, int numberOfLvl)
    {
        cass = mainCanvas.GetComponent<MainCanvas>().cass;
        levels = PlayerPrefsX.GetIntArray("levels");
        // FindGameObjectWithTag finds only active objects, so this runs only while a FireLong
        // effect is still active, and it expects a Fire object to be active as well.
        if(GameObject.FindGameObjectWithTag("FireLong"))
        {
            GameObject.FindGameObjectWithTag("Fire").SetActive(false);
            GameObject.FindGameObjectWithTag("FireLong").SetActive(false);
        }
        controller.SetActive(false);
        gameObject.SetActive(true);
        mainCanvas.SetActive(false);
        calculated = (int)gameEngine.GetComponent<MainGame>().Calculate() / 30;
        hp = gameEngine.GetComponent<MainGame>().DragonHp();
        // With startTime 120, 0 to 18 seconds left gives one star, over 18 up to 36 gives two, and
        // anything more gives three; exactly 18 matches the first branch.
        if(cass >= 0.0f && cass <= startTime * 0.15f)
        {
            calculated = 1;
        }
        else if (cass >= startTime * 0.15f && cass <= startTime * 0.3f)
        {
            calculated = 2;
        }
        else
        {
            calculated = 3;
        }
        // A dead dragon overrides the time rating with zero stars, which the rest of End treats as
        // a loss.
        if(hp <= 0)
        {
            calculated = 0;
        }
        if(calculated > 0)
        {
            label.text = "NEXT LEVEL";
            lost.SetActive(false);
        }
        else
        {
            label.text = "MENU";
            victory.SetActive(false);
        }
        // Only the first calculated entries of stars pop, so stars needs at least three entries
        // for a three-star round.
        for(int i = 0; i < calculated; i++)
        {
            StartCoroutine(PopStar(stars[i]));
        }
        if(levels[numberOfLvl] <= 0 && calculated > 0)
        {
            levels[numberOfLvl] = -1;
        }
        // Integer Random.Range excludes its maximum, so each star is worth 300 to 999 experience;
        // three stars with a roll of 500 give 1500, and a loss gives 0.
        dragonExperiences = calculated * UnityEngine.Random.Range(300, 1000);
        charExperiences = calculated * UnityEngine.Random.Range(300, 1000);
        // StartCoroutine runs the bar coroutine up to its first yield right here, so it reads the
        // totals before the next two lines add this round's experience; the bars start at the old
        // progress and animate the gain.
        StartCoroutine(FillExperienceBars(dragonExperiences, charExperiences));
        GameScript.experiencesDragons[oldDragon.GetComponent<Dragon>().id] += dragonExperiences;
        GameScript.character.Experiences += charExperiences;
        // Only a better rating from a won round overwrites the stored one, so a loss keeps -1.
        // Indexing uses numberOfLevel - 1, while the -1 mark above uses numberOfLvl directly.
        if (calculated > 0 && levels[gameEngine.GetComponent<MainGame>().numberOfLevel -1] < calculated)
        {
            if (calculated == 0)
                calculated = 1;
            levels[gameEngine.GetComponent<MainGame>().numberOfLevel - 1] = calculated;
        }
        PlayerPrefs.SetInt("experiences", GameScript.character.Experiences);
        PlayerPrefsX.SetIntArray("levels", levels);
        PlayerPrefsX.SetIntArray("expDragons", GameScript.experiencesDragons);
    }

    IEnumerator FillExperienceBars(int dragonExperiences, int charExperiences)
    {
        // Every 1000 experience is one level: a total of 2350 shows level 3 with the bar at 0.35
        // of full width.
        int levelDragon = GameScript.experiencesDragons[GameScript.selectedDragon] / 1000;
        int levelChar = GameScript.character.Experiences / 1000;
        float dragonProgress = GameScript.experiencesDragons[GameScript.selectedDragon] - levelDragon * 1000;
        float charProgress = GameScript.character.Experiences - levelChar * 1000;
        dragonLvl.GetComponent<UILabel>().text = (levelDragon + 1).ToString();
        charLvl.GetComponent<UILabel>().text = (levelChar + 1).ToString();
        dragonXP.transform.localScale = new Vector3(dragonProgress / 1000.0f, 1.0f, 1.0f);
        charXP.transform.localScale = new Vector3(charProgress / 1000.0f, 1.0f, 1.0f);
        // Each frame adds 0.008 of width per 8 experience, which is 0.001 per point and matches
        // 1000 per level; 1500 experience takes 187 frames.
        for (int i = 0; i < dragonExperiences / 8; i++)
        {
            dragonXP.transform.localScale += new Vector3(0.008f, 0.0f, 0.0f);
            // A full bar restarts at zero and bumps the level label, which grows by 0.2 for five
            // frames and shrinks back over five more.
            if (dragonXP.transform.localScale.x >= 1.0f)
            {
                dragonXP.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
                levelDragon++;
                dragonLvl.GetComponent<UILabel>().text = (levelDragon + 1).ToString();
                for(int j = 0; j < 5; j++)
                {
                    dragonLvl.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForEndOfFrame();
                }
                for (int j = 0; j < 5; j++)
                {
                    dragonLvl.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForEndOfFrame();
                }
            }
            yield return new WaitForEndOfFrame();
        }
        // The character bar works the same way but starts only after the dragon bar has finished.
        for (int i = 0; i < charExperiences / 8; i++)
        {
            charXP.transform.localScale += new Vector3(0.008f, 0.0f, 0.0f);
            if (charXP.transform.localScale.x >= 1.0f)
            {
                charXP.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
                levelChar++;
                charLvl.GetComponent<UILabel>().text = (levelChar + 1).ToString();
                for (int j = 0; j < 5; j++)
                {
                    charLvl.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForEndOfFrame();
                }
                for (int j = 0; j < 5; j++)
                {
                    charLvl.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForEndOfFrame();
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// After a win, steps by scene name from level 01 through level 07 and then to MenuScene, and
    /// any other scene name loads nothing; after a loss it returns to MenuScene.
    /// </summary>
    public void Menu()
    {
        if(hp > 0)
        {
            if (Application.loadedLevelName == "level 01")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 02");
            }
            else if (Application.loadedLevelName == "level 02")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 03");
            }
            else if (Application.loadedLevelName == "level 03")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 04");
            }
            else if (Application.loadedLevelName == "level 04")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 05");
            }
            else if (Application.loadedLevelName == "level 05")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 06");
            }
            else if (Application.loadedLevelName == "level 06")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("level 07");
            }
            else if (Application.loadedLevelName == "level 07")
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MenuScene");
            }
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
        }
    }

    public void Restart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    IEnumerator PopStar(GameObject star)
    {
        star.SetActive(true);
        star.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        // Grows in 75 steps of 0.02 to 1.5, then shrinks in 25 steps to settle at 1.0; the 0.0005
        // second waits are shorter than a frame, so in practice each step takes about one frame.
        for(int i = 0; i < 75; i++)
        {
            star.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.0005f);
        }
        for (int i = 0; i < 25; i++)
        {
            star.transform.localScale -= new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.0005f);
        }
    }
}
