using UnityEngine;

/// <summary>
/// A player's networked body in the room, named after its owner's ID. On its owner's client it
/// brings up the death camera and sends the shots.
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

    private PhotonView photonView;

    /// <summary>
    /// Takes the owner's ID as its name and ID + "Model" for its model, as MainMatchmaker and Cam
    /// look them up. This player's own body is on the layer that rays pass through.
    /// </summary>
    void Awake () {
        photonView = (PhotonView)GetComponent("PhotonView");
        name = photonView.owner.ID.ToString();
        transform.Find("Model").name = name + "Model";
        if (photonView.isMine)
            gameObject.layer = 2;
    }

    /// <summary>
    /// A new body is alive.
    /// </summary>
    void Start () {
        if (photonView.isMine)
            Cam.IsDeath = 0;
    }

    void Update () {
        owner = photonView.owner.name;

        // SendLife: alive again at the new place.
        if (IsDeath == 3) {
            transform.position = new Vector3(EnewPosX, EnewPosY, EnewPosZ);
            IsDeath = 0;
        }

        if (photonView.isMine) {
            // Death stops this player and brings up the death camera on the killer.
            if (IsDeath == 1 && Cam.IsDeath == 0) {
                Cam.IsDeath = 1;
                GameObject deathCam = (GameObject)Instantiate(Resources.Load("DeathCameraDummy"), transform.position, Quaternion.identity);
                ((__DeathCamera)deathCam.GetComponent("__DeathCamera")).WhoToFollow = KilledBy;
            }

            // Each new shot point goes out to the others.
            if (Cam.RayHit != Cam.RayHitOld) {
                Cam.RayHitOld = Cam.RayHit;
                photonView.RPC("Shot", PhotonTargets.Others, Cam.RayHit);
            }
        }
    }

    /// <summary>
    /// Alive, this player's own body stands where the player stands once the frame's moves are done.
    /// </summary>
    void LateUpdate () {
        if (photonView.isMine && IsDeath == 0 && Cam.IsDeath == 0)
            transform.position = GameObject.Find("Player1").transform.position;
    }

    /// <summary>
    /// A shot of this body's player: the probe for the others' shots starts at the point, facing
    /// from this body, and leaves the hole.
    /// </summary>
    [RPC]
    public void Shot (Vector3 point) {
        Transform probe = GameObject.Find("BulletShooterOther").transform;
        probe.position = point;
        probe.rotation = Quaternion.LookRotation(point - transform.position);
    }
}
