/*
 * Runs the rider-customising screen: it keeps the chosen hair, face, skin colour and hair colour
 * as indices in counters and copies each change into GameScript.character. Start shows the stored
 * choices on the male or female model. The OnNext and OnPrevious handlers step one index with
 * wrap-around and swap the visible object or material. SetMale and SetFemale switch models and
 * reset every choice to 0 when the sex changes. Done writes the indices and sex to PlayerPrefs and
 * hands control back to MenuScript.
 */
using UnityEngine;

public class PickDragonRiderScript : MonoBehaviour {
    public GameObject dragon;
    public GameObject femaleBody;
    public GameObject maleBody;
    /// <summary>
    /// male and female are the roots that SetMale and SetFemale toggle; maleBody and femaleBody
    /// carry the body renderer that gets the skin material.
    /// </summary>
    public GameObject male;
    public GameObject female;
    public GameObject characters;
    public GameObject menu;
   
    public Material[] skinColorMale;
    public Material[] hairColor;
    public Material[] skinColorFemale;
    public GameObject camera;
    public GameObject[] hairsMale = new GameObject[3];
    public GameObject[] faceMale = new GameObject[3];
    public GameObject[] hairsFemale = new GameObject[3];
    public GameObject[] faceFemale = new GameObject[3];

    /// <summary>
    /// Holds, in order, the hair index, face index, skin colour index and hair colour index. Slots
    /// 0 and 1 select objects in the hair and face arrays; slots 2 and 3 select materials.
    /// </summary>
    private int[] counters = new int[4];
    // OnNext--  smeruje doleva v seznamu
    // OnPrevious smeruje doprava v seznamu

    void Start()
    {
        
        // SetMale or SetFemale runs first so only the matching root is active. When Sex already
        // names that model, they only toggle the roots and leave the choices alone.
        if (GameScript.character.Sex == "male")
        {
            SetMale();
            counters[0] = GameScript.character.Hair;
            hairsMale[counters[0]].SetActive(true);
            counters[1] = GameScript.character.Face;
            faceMale[counters[1]].SetActive(true);
            // Element 0 of each female array is turned on under the inactive female root, where
            // NullIt leaves the counters if the sex is switched.
            hairsFemale[0].SetActive(true);
            faceFemale[0].SetActive(true);
            counters[2] = GameScript.character.SkinColor;
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            faceMale[counters[1]].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            counters[3] = GameScript.character.HairColor;
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        else
        {
            SetFemale();
            // counters are still all 0 from their initialisation here, so element 0 of each male
            // array is turned on, mirroring the male branch.
            hairsMale[counters[0]].SetActive(true);
            faceMale[counters[1]].SetActive(true);
            counters[0] = GameScript.character.Hair;
            hairsFemale[counters[0]].SetActive(true);
            counters[1] = GameScript.character.Face;
            faceFemale[counters[1]].SetActive(true);
            counters[2] = GameScript.character.SkinColor;
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            faceFemale[counters[1]].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            counters[3] = GameScript.character.HairColor;
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
    }
    /// <summary>
    /// Called by MenuScript.PickDragonRider after it has moved the camera; the menu stays hidden
    /// while this screen is shown.
    /// </summary>
    public void Begin()
    {
        menu.SetActive(false);
        SetVisible();
    }


    public void SetVisible()
    {
        this.gameObject.SetActive(true);
    }

    public void SetInvisible()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switching from female hides the female hair and face at the stored indices and resets every
    /// choice with NullIt. It then turns on element 0 of each female array, which now sits under
    /// the inactive root. Sex is set last, and from then on every handler uses the male arrays.
    /// </summary>
    public void SetMale()
    {
       
        male.SetActive(true);
        female.SetActive(false);
        if (GameScript.character.Sex == "male")
        {
          
        }
        else
        {
            hairsFemale[GameScript.character.Hair].SetActive(false);
            faceFemale[GameScript.character.Face].SetActive(false);
            NullIt();

            
            hairsFemale[GameScript.character.Hair].SetActive(true);
            faceFemale[GameScript.character.Face].SetActive(true);
            GameScript.character.Sex = "male";
        }
    }
    /// <summary>
    /// Mirror of SetMale: leaving male hides the male hair and face at the stored indices, resets
    /// with NullIt, and turns on male element 0 under the inactive male root before Sex becomes
    /// "female".
    /// </summary>
    public void SetFemale()
    {
        
        female.SetActive(true);
        male.SetActive(false);
        if (GameScript.character.Sex == "female")
        {
           
        }
        else
        {
            hairsMale[GameScript.character.Hair].SetActive(false);
            faceMale[GameScript.character.Face].SetActive(false);
            NullIt();
            
            hairsMale[GameScript.character.Hair].SetActive(true);
            faceMale[GameScript.character.Face].SetActive(true);
            GameScript.character.Sex = "female";
        }
    }

    /// <summary>
    /// Resets both GameScript.character and counters so that they keep agreeing. Active objects are
    /// not touched here, which is why callers toggle them around the call.
    /// </summary>
    public void NullIt()
    {
        GameScript.character.Hair = 0;
        GameScript.character.Face = 0;
        GameScript.character.SkinColor = 0;
        GameScript.character.HairColor = 0;
        counters[0] = 0;
        counters[1] = 0;
        counters[2] = 0;
        counters[3] = 0;
    }

    /// <summary>
    /// Hides the current hair, steps the index down and wraps: with three hairs, 0 becomes -1 and
    /// then 2.
    /// </summary>
    public void OnPreviousHead()
    {
        if (GameScript.character.Sex == "male")
        {
            hairsMale[counters[0]].SetActive(false);
            counters[0]--;
            if (counters[0] < 0)
                counters[0] = hairsMale.Length - 1;
            hairsMale[counters[0]].SetActive(true);
        }
        else
        {
            hairsFemale[counters[0]].SetActive(false);
            counters[0]--;
            if (counters[0] < 0)
                counters[0] = hairsFemale.Length - 1;
            hairsFemale[counters[0]].SetActive(true);
        }

        GameScript.character.Hair = counters[0];

    }
    /// <summary>
    /// Steps the hair index up with wrap: with three hairs, 2 becomes 3 and then 0.
    /// GameScript.character.Hair is updated after either branch.
    /// </summary>
    public void OnNextHead()
    {
        if (GameScript.character.Sex == "male")
        {
            hairsMale[counters[0]].SetActive(false);
            counters[0]++;
            if (counters[0] >= hairsMale.Length)
                counters[0] = 0;
            hairsMale[counters[0]].SetActive(true);
        }
        else
        {
            hairsFemale[counters[0]].SetActive(false);
            counters[0]++;
            if (counters[0] >= hairsFemale.Length)
                counters[0] = 0;
            hairsFemale[counters[0]].SetActive(true);
        }

        GameScript.character.Hair = counters[0];
    }
    /// <summary>
    /// Uses the same wrap as the hair handlers, on counters[1] and the face arrays; Face is stored
    /// inside each branch.
    /// </summary>
    public void OnPreviousFace()
    {
        if (GameScript.character.Sex == "male")
        {
            faceMale[counters[1]].SetActive(false);
            counters[1]--;
            if (counters[1] < 0)
                counters[1] = faceMale.Length - 1;
            faceMale[counters[1]].SetActive(true);
            GameScript.character.Face = counters[1];
        }
        else
        {
            faceFemale[counters[1]].SetActive(false);
            counters[1]--;
            if (counters[1] < 0)
                counters[1] = faceFemale.Length - 1;
            faceFemale[counters[1]].SetActive(true);
            GameScript.character.Face = counters[1];
        }
        
    }
    public void OnNextFace()
    {
        if (GameScript.character.Sex == "male")
        {
            faceMale[counters[1]].SetActive(false);
            counters[1]++;
            if (counters[1] >= faceMale.Length)
                counters[1] = 0;
            faceMale[counters[1]].SetActive(true);
            GameScript.character.Face = counters[1];
        }
        else
        {
            faceFemale[counters[1]].SetActive(false);
            counters[1]++;
            if (counters[1] >= faceFemale.Length)
                counters[1] = 0;
            faceFemale[counters[1]].SetActive(true);
            GameScript.character.Face = counters[1];
        }
    }
    /// <summary>
    /// Skin is a material, not an object, so nothing is hidden. The index wraps from 0 to the last
    /// material, and the body and every face element get it, so faces shown later already match.
    /// </summary>
    public void OnPreviousSkin()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[2]--;
            if (counters[2] < 0)
                counters[2] = skinColorMale.Length - 1;
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];

            for(int i = 0; i < faceMale.Length; i++)
            {
                faceMale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            }

        }
        else
        {
            
            counters[2]--;
            if (counters[2] < 0)
                counters[2] = skinColorFemale.Length - 1;
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];

            for (int i = 0; i < faceFemale.Length; i++)
            {
                faceFemale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            }

        }
        GameScript.character.SkinColor = counters[2];
        
    }
    /// <summary>
    /// With three skin materials, index 2 steps to 3 and wraps to 0; again every face element is
    /// recoloured, not just the visible one.
    /// </summary>
    public void OnNextSkin()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[2]++;
            if (counters[2] >= skinColorMale.Length)
                counters[2] = 0;
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];

            for (int i = 0; i < faceMale.Length; i++)
            {
                faceMale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            }

        }
        else
        {
            counters[2]++;
            if (counters[2] >= skinColorFemale.Length)
                counters[2] = 0;
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];

            for (int i = 0; i < faceFemale.Length; i++)
            {
                faceFemale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            }
        }
        GameScript.character.SkinColor = counters[2];
    }
    /// <summary>
    /// Hair colour is applied only to the hair element at counters[0], so that index must already
    /// point at the shown hair. Both sexes share the hairColor array for the wrap.
    /// </summary>
    public void OnNextHairColor()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[3]++;
            if (counters[3] >= hairColor.Length)
                counters[3] = 0;
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        else
        {
            counters[3]++;
            if (counters[3] >= hairColor.Length)
                counters[3] = 0;
            Debug.Log(counters[0]);
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }

        GameScript.character.HairColor = counters[3];
        
    }
    /// <summary>
    /// From index 0 the colour wraps to hairColor.Length - 1, for example 3 with four colours.
    /// </summary>
    public void OnPreviousHairColor()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[3]--;
            if (counters[3] < 0)
                counters[3] = hairColor.Length -1;
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        else
        {
            counters[3]--;
            if (counters[3] < 0)
                counters[3] = hairColor.Length - 1;
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }

        GameScript.character.HairColor = counters[3];
        

    }

    /// <summary>
    /// Saves each counter under its own PlayerPrefs key plus the sex string, then reactivates the
    /// menu and calls MenuScript.Begin, which shows the selected dragon and resets the menu camera.
    /// This camera also gets the static pose that MenuScript saved in Start.
    /// </summary>
    public void Done()
    {
        PlayerPrefs.SetInt("head", counters[0]);
        PlayerPrefs.SetInt("face", counters[1]);
        PlayerPrefs.SetInt("skin", counters[2]);
        PlayerPrefs.SetInt("hairColor", counters[3]);
        PlayerPrefs.SetString("sex", GameScript.character.Sex);
        menu.SetActive(true);
        SetInvisible();
        menu.GetComponent<MenuScript>().Begin();
        camera.transform.position = MenuScript.position;
        camera.transform.rotation = MenuScript.rotation;
    }




}
