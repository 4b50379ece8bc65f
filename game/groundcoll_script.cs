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

    private RaycastHit hit;

    /// <summary>
    /// Runs after Player's step on the same object. The body stands 0.45 above the feet; a ray down
    /// that far (and a little more, for rounding) finds what the feet stand on. A falling step of at
    /// most 0.3 cannot carry the body below the surface, so the ray always starts above it.
    /// </summary>
    void FixedUpdate () {
        if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit, 0.46f)) {
            Groundcollided = 1;
            GroundcollidedPosY = hit.point.y;
        }
        else {
            Groundcollided = 0;
        }
    }
}
