/*
 * Shows a two-page mission chooser, switched with Next and Previous; isOpened tells MenuScript
 * whether Back must run before options open.
 */
using UnityEngine;

public class MissionChose : MonoBehaviour {
    public GameObject choser1;
    public GameObject choser2;
    [HideInInspector]
    public bool isOpened = false;
    

	
    public void SetVisible()
    {
        isOpened = true;
        choser1.SetActive(true);
    }

    public void Next()
    {
        choser2.SetActive(true);
        choser1.SetActive(false);
    }
    public void Previous()
    {
        choser2.SetActive(false);
        choser1.SetActive(true);
    }

    /// <summary>
    /// Back restores the menu buttons through MenuScript on this same object.
    /// </summary>
    public void Back()
    {
        isOpened = false;
        this.GetComponent<MenuScript>().zapni();

        choser1.SetActive(false);
        choser2.SetActive(false);
        
    }
}
