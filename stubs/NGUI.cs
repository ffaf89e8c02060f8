// Stand-ins for NGUI's widgets: only the values the scripts read and write; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;

    // NGUI's older name for value.
    public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIPopupList : MonoBehaviour
{
    public string value;
}
