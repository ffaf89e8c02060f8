/*
 * Unlocks one level button from GameScript.levels and loads its scene on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mission : MonoBehaviour {
    public GameObject[] stars;
    public string sceneName;
    public GameObject locked;
    public int numberOfLvl;

    private bool playable = false;

    /// <summary>
    /// numberOfLvl is 1-based. Level 1 is always open, and any other level is open when its entry
    /// is non-zero. An entry of 3 turns on stars 0 to 2; a negative entry opens the level with no
    /// stars.
    /// </summary>
    void Start()
    {
        if (numberOfLvl == 1)
            playable = true;
        else if (GameScript.levels[numberOfLvl-1] > 0)
            playable = true;
        else if (GameScript.levels[numberOfLvl - 1] < 0)
            playable = true;

        for(int i = 0; i < GameScript.levels[numberOfLvl-1]; i++)
        {
            stars[i].SetActive(true);
        }
            
        if (playable)
            locked.SetActive(false);
    }

    void Play()
    {
        if (playable)
        {
            // For sceneName "3" the scene loaded is "level 3".
            SceneManager.LoadScene("level " + sceneName);
        }
    }
	void OnClick()
    {
        Play();
    }

    void Update ()
    {
	   
	}
}
