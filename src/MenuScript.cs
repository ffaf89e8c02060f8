/*
 * Drives the main menu: it saves the main camera's starting pose in static fields and shows the
 * selected dragon. It then hands control to the mission chooser, options, dragon picker or rider
 * picker, and the pickers come back through Begin, which restores the dragon and the saved pose.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
    public GameObject[] dragons;
    public GameObject dragonUI;
    public GameObject riderUI;
    public GameObject choose;
    public GameObject camera;
    public GameObject cameraPickDragon;
    public GameObject options;
    /// <summary>
    /// Static so that PickDragonRiderScript.Done can also put its camera back to the pose saved in
    /// Start.
    /// </summary>
    public static Vector3 position = new Vector3();
    public static Quaternion rotation = new Quaternion();
    public GameObject[] tlacitka;



    void Start()
    {

        position = camera.transform.position;
        rotation = camera.transform.rotation;
        dragons[GameScript.selectedDragon].SetActive(true);
    }

    public void Play()
    {
        // Closing options through Done stores the current settings before the mission chooser is
        // flagged open.
        if (this.gameObject.GetComponent<OptionsScript>().isOpened)
            this.gameObject.GetComponent<OptionsScript>().Done();
        this.gameObject.GetComponent<MissionChose>().isOpened = true;
        choose.SetActive(true);
        for (int i = 0; i < tlacitka.Length; i++)
        {
            tlacitka[i].SetActive(false);
        }
        
    }
    /// <summary>
    /// Turns the tlacitka buttons back on after Play hid them; MissionChose.Back calls it.
    /// </summary>
    public void zapni()
    {
        for (int i = 0; i < tlacitka.Length; i++)
        {
           
            tlacitka[i].SetActive(true);
        }
    }


    public void Begin()
    {
        dragons[GameScript.selectedDragon].SetActive(true);
        camera.SetActive(true);
        camera.transform.position = position;
        camera.transform.rotation = rotation;
    }

    public void Options()
    {
        // Back also calls zapni, so the buttons return before the options panel opens.
        if (this.gameObject.GetComponent<MissionChose>().isOpened)
            this.gameObject.GetComponent<MissionChose>().Back();

        this.gameObject.GetComponent<OptionsScript>().isOpened = true;
        this.gameObject.GetComponent<OptionsScript>().Begin();
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// PickDragonScript.Done turns the pick camera off and calls Begin to undo this.
    /// </summary>
    public void PickDragon()
    {
        dragons[GameScript.selectedDragon].SetActive(false);
        camera.SetActive(false);
        cameraPickDragon.SetActive(true);
        dragonUI.GetComponent<PickDragonScript>().Begin();

    }

    public void PickDragonRider()
    {
        dragons[GameScript.selectedDragon].SetActive(false);
        // The camera takes a fixed local pose for the rider view; Begin, reached from
        // PickDragonRiderScript.Done, restores the pose saved in Start.
        camera.transform.localPosition = new Vector3(9.87f, 1.7f, -8.07f);
        camera.transform.localEulerAngles = new Vector3(19.9f, 114.5f, -0.7f);
        riderUI.GetComponent<PickDragonRiderScript>().Begin();
    }

    public void StartFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    public void StartGoogle()
    {
        Application.OpenURL("https://plus.google.com/communities/000000000000000000000");
    }
    public void StartYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }
}
