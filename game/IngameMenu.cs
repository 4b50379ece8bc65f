using UnityEngine;

/// <summary>
/// The in-game menu of a match, opened and closed by the menu key. MainMatchmaker draws what it
/// holds while it is open.
/// </summary>
public class IngameMenu : MonoBehaviour {

    /// <summary>
    /// 1 while the menu is open, 0 while closed.
    /// </summary>
    static public int OptionsOpen;

    /// <summary>
    /// Each match starts with the menu closed.
    /// </summary>
    void Start () {
        OptionsOpen = 0;
    }

    void Update () {
        if (Input.GetKeyDown(MainSettings.InputIngameMenu))
            OptionsOpen = 1 - OptionsOpen;
    }
}
