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

    void Update () {
        GameObject target = GameObject.Find(WhoToFollow);
        if (target != null)
            transform.position = target.transform.position;

        // Firing respawns: MainMatchmaker sends SendLife on Cam.IsDeath 3.
        if (ok == 1 && (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))) {
            Cam.IsDeath = 3;
            ((MoveCube)GameObject.Find(PhotonNetwork.player.ID.ToString()).GetComponent("MoveCube")).IsDeath = 0;
            Destroy(gameObject);
        }
    }
}
