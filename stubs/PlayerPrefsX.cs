// Stand-in for PlayerPrefsX, the array helper over PlayerPrefs: an int array is kept as one
// comma-separated string; a key never set gives an empty array.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int[] GetIntArray(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return value == "" ? new int[0] : value.Split(',').Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    }

    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray.Select(v => v.ToString(CultureInfo.InvariantCulture))));
    }
}
