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

    public virtual void Awake()
    {
        // Keeps this object alive across scene loads, one per loaded scene.
        UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
    }

    public virtual void Main()
    {
    }
}
