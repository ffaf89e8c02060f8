// Stand-in for Easy Touch Controls' ETCInput: the host's joystick sets an axis, the scripts read it.
using System.Collections.Generic;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float value;
        return axes.TryGetValue(axisName, out value) ? value : 0;
    }

    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
}
