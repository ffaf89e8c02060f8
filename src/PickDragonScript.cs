/*
 * Runs the dragon-pick screen: Begin hides the menu root and shows this UI. Done returns to the
 * menu only when the selected dragon's ItemsManager is not Locked; otherwise it shows a message
 * for two seconds.
 */
using UnityEngine;
using System.Collections;

public class PickDragonScript : MonoBehaviour {

    public GameObject dragon;
    public GameObject menuRoot;
    public GameObject pickDragonUI;
    public GameObject cameraPick;
    private MenuScript menu;
    public GameObject text;

	void Start () 
    {
        // The menu is cached in Start, which runs once this object is first active, so Done can
        // call its Begin.
        menu = menuRoot.GetComponent<MenuScript>();
	}
	
    public void SetVisible()
    {
        pickDragonUI.SetActive(true);
    }

    public void SetInvisible()
    {
        pickDragonUI.SetActive(false);
    }

    public void Begin()
    {
        this.gameObject.SetActive(true);
        menuRoot.SetActive(false);
        SetVisible();
    }

    public void Done()
    {
        if (!GameScript.dragon.GetComponent<ItemsManager>().Locked)
        {
            text.GetComponent<UILabel>().text = string.Empty;
            SetInvisible();
            this.gameObject.SetActive(false);
            cameraPick.SetActive(false);
            menuRoot.SetActive(true);
            menu.Begin();
        }
        else
        {
            // Each press while locked starts another coroutine; the first one to finish clears the
            // message.
            StartCoroutine(Wait());
            
        }
    }

    private IEnumerator Wait()
    {
        text.GetComponent<UILabel>().text = "Unlock first!";
        yield return new WaitForSeconds(2);
        text.GetComponent<UILabel>().text = string.Empty;
    }

   

}
