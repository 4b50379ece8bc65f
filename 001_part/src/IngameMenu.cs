using UnityEngine;

/// <summary>
/// The in-game menu. MainMatchmaker draws what it holds while it is open.
/// </summary>
public class IngameMenu : MonoBehaviour {

    /// <summary>
    /// 1 while the menu is open, 0 while closed.
    /// </summary>
    static public int OptionsOpen;
}
