using UnityEngine;

/// <summary>
/// Tells Player whether its feet stand on something, and that surface's height.
/// </summary>
public class groundcoll_script : MonoBehaviour {

    /// <summary>
    /// 1 while the feet stand on something, 0 in the air.
    /// </summary>
    static public int Groundcollided;

    static public float GroundcollidedPosY;
}
