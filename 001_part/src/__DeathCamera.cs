using UnityEngine;

/// <summary>
/// A camera that follows the object named WhoToFollow.
/// </summary>
public class __DeathCamera : MonoBehaviour {

    /// <summary>
    /// 1 lets firing respawn; the winner screen sets 0.
    /// </summary>
    public int ok = 1;

    public string WhoToFollow = "none";

    public int DontCollide;
}
