using UnityEngine;

/// <summary>
/// On each menu dragon: Locked is set by the scene; a locked dragon can't be picked.
/// </summary>
public class ItemsManager : MonoBehaviour {
    public bool Locked;
}
