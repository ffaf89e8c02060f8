using UnityEngine;

/// <summary>
/// One in each scene: loads the saved progress and settings into the statics the scripts share,
/// under the keys the scripts save them with.
/// </summary>
public class GameScript : MonoBehaviour {
    public static bool shooting;
    public static GameObject dragon;
    public static int selectedDragon;
    public static int[] experiencesDragons;
    public static int[] levels;
    public static float volume;
    public static Character character;

    void Awake()
    {
        character = new Character();
        character.Sex = PlayerPrefs.GetString("sex", "male");
        character.Hair = PlayerPrefs.GetInt("head");
        character.Face = PlayerPrefs.GetInt("face");
        character.SkinColor = PlayerPrefs.GetInt("skin");
        character.HairColor = PlayerPrefs.GetInt("hairColor");
        character.Experiences = PlayerPrefs.GetInt("experiences");

        // GameEnd keeps 30 levels; it reads "levels" back from PlayerPrefsX, so it is saved at once.
        levels = PlayerPrefsX.GetIntArray("levels");
        if (levels.Length == 0)
        {
            levels = new int[30];
            PlayerPrefsX.SetIntArray("levels", levels);
        }
        experiencesDragons = PlayerPrefsX.GetIntArray("expDragons");
        if (experiencesDragons.Length == 0)
            experiencesDragons = new int[30];

        volume = PlayerPrefs.GetFloat("volume", 1);
        AudioListener.volume = volume;
        if (PlayerPrefs.HasKey("graphic"))
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("graphic"));

        // The dragon shown in the menu, or the player's dragon in a level.
        dragon = GameObject.FindGameObjectWithTag("Dragon");
    }
}
