using UnityEngine;
using System;

[Serializable]
public class PlayerName : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by all instances and starting as "none".
    /// </summary>
    [NonSerialized]
    public static string Name = "none";

    private string typedName = string.Empty;

    public virtual void Awake()
    {
        // Keeps this object alive across scene loads, one per loaded scene.
        UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Until a name is set, the player types it into a field and confirms it with Return.
    /// </summary>
    public virtual void OnGUI()
    {
        if (PlayerName.Name != "none") return;
        GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 120, 200, 30), "Your name:");
        typedName = GUI.TextField(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 145, 200, 30), typedName);
        if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return && typedName != string.Empty)
            PlayerName.Name = typedName;
    }
}
