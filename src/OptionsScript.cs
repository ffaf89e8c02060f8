/*
 * Runs the options panel: Begin reads the current quality level and stored volume into the UI, and
 * Slider and Graphic apply changes at once. Done saves them to GameScript and PlayerPrefs, while
 * Back only restores the quality level read in Begin. Quality is handled as two levels, 4 for High
 * and 2 for Low.
 */
using UnityEngine;

public class OptionsScript : MonoBehaviour {
    public GameObject options;
    public UILabel label;
    public GameObject sliderUI;
    public UILabel slider;
    [HideInInspector]
    public bool isOpened = false;
    public GameObject list;

    private float volume;
    private int quality;

	void Start () 
    {

        //pocatecni nastaveni grafiky a hlasitosti 
        if(QualitySettings.GetQualityLevel() == 4)
        {
            label.text = "High";
        }
        else
        {
            label.text = "Low";
        }
        sliderUI.GetComponent<UISlider>().value = GameScript.volume;

        // This second check decides the label that remains after Start: quality 2 shows Low, and
        // any other level shows High.
        if (QualitySettings.GetQualityLevel() == 2)
        {
            label.text = "Low";
        }
        else
        {
            label.text = "High";
        }
	}
	
    public void Begin()
    {
        
        options.SetActive(true);
        quality = QualitySettings.GetQualityLevel();
        if(quality == 4)
        {
            label.text = "High";
            list.GetComponent<UIPopupList>().value = "High";
        }

        else
        {
            label.text = "Low";
            list.GetComponent<UIPopupList>().value = "Low";
        }

        

        sliderUI.GetComponent<UISlider>().value = GameScript.volume;
    }

    public void Slider()
    {
        //nastavi hlasitost
        AudioListener.volume = sliderUI.GetComponent<UISlider>().value;
        // The percentage truncates: a value of 0.456 gives 45, shown as "45%". The volume field
        // keeps this value for Done.
        slider.text = ((int)(sliderUI.GetComponent<UISlider>().value*100)).ToString() + "%";
        volume = sliderUI.GetComponent<UISlider>().value;
    }

    public void Graphic()
    {
        // jednoduche menu pro zmneu grafiky
        if(list.GetComponent<UIPopupList>().value == "High")
        {
            QualitySettings.SetQualityLevel(4);
            label.text = "High";
        }
        else
        {
            QualitySettings.SetQualityLevel(2);
            label.text = "Low";
        }
    }

    public void Done()
    {
        //ulozi veskera nastaveni a vypne se
        isOpened = false;
        
        // GameScript.volume takes the value last seen by Slider, while PlayerPrefs reads the
        // slider directly.
        GameScript.volume = volume;
        PlayerPrefs.SetInt("graphic", QualitySettings.GetQualityLevel());
        PlayerPrefs.SetFloat("volume", sliderUI.GetComponent<UISlider>().value);
        options.SetActive(false);
    }

    /// <summary>
    /// Back relies on Begin having stored quality first; otherwise the field's default of 0 is
    /// applied.
    /// </summary>
    public void Back()
    {
        //pokud se nezmeni konfiguraci, vypne se okno bez zmen
        QualitySettings.SetQualityLevel(quality);
        isOpened = false;
        options.SetActive(false);
    }
}
