/*
 * Applies the appearance stored in GameScript.character to a rider model. It chooses the male or
 * female hair and face objects, turns on the stored choices, and puts skin and hair colour
 * materials on the body, face and hair.
 */
using UnityEngine;

public class InitializingChar : MonoBehaviour
{

    public GameObject[] hairsMale = new GameObject[3];
    public GameObject[] faceMale = new GameObject[3];
    public GameObject[] hairsFemale = new GameObject[3];
    public GameObject[] faceFemale = new GameObject[3];

    public GameObject femaleBody;
    public GameObject maleBody;

    public Material[] skinColorMale;
    public Material[] skinColorFemale;
    public Material[] hairColor;

    /// <summary>
    /// Element 0 is switched off first and the stored index is switched on after it, so a stored
    /// index of 0 ends up visible again. In the reverse order, Hair = 0 would leave no hair shown.
    /// Any Sex other than "male" takes the female branch. Each stored index must lie inside its
    /// array.
    /// </summary>
    public void Init()
    {
        if (GameScript.character.Sex == "male")
        {
            hairsMale[0].SetActive(false);
            faceMale[0].SetActive(false);
            hairsMale[GameScript.character.Hair].SetActive(true);
            faceMale[GameScript.character.Face].SetActive(true);
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[GameScript.character.SkinColor];
            faceMale[GameScript.character.Face].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[GameScript.character.SkinColor];
            hairsMale[GameScript.character.Hair].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[GameScript.character.HairColor];
        }
        else
        {
            hairsFemale[0].SetActive(false);
            faceFemale[0].SetActive(false);
            hairsFemale[GameScript.character.Hair].SetActive(true);
            faceFemale[GameScript.character.Face].SetActive(true);
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[GameScript.character.SkinColor];
            faceFemale[GameScript.character.Face].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[GameScript.character.SkinColor];
            hairsFemale[GameScript.character.Hair].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[GameScript.character.HairColor];
        }

    }
}
