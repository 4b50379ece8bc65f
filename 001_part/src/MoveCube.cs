using UnityEngine;

/// <summary>
/// A player's networked body in the room, named after its owner's ID.
/// </summary>
public class MoveCube : MonoBehaviour {

    /// <summary>
    /// 0 = alive, 1 = dead, 3 = alive again at EnewPosX/Y/Z.
    /// </summary>
    public int IsDeath;

    /// <summary>
    /// The ID of the player who killed this one.
    /// </summary>
    public string KilledBy = "none";

    /// <summary>
    /// The owner's "ID,r,g,b,name".
    /// </summary>
    public string owner = "none";

    public int PulsateBeforeDeath;
    public int DontDestroyRigidbody;

    public float EnewPosX;
    public float EnewPosY;
    public float EnewPosZ;
}
