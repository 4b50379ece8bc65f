/*
 * Drives the first-person view. Each frame, Update reads the mouse buttons to fire on a cooldown
 * and animates the recoil, muzzle flash and reload indicator. It then turns the player and camera
 * from mouse motion, raycasts the shot and eases the camera toward the player. Shot results leave
 * through shared state: ExploChecker moves to the impact point for Player.FixedUpdate to detect
 * blast jumps, HitEnemy names a struck opponent, and the static RayHit holds the latest wall hit.
 * LateUpdate then aligns the weapon model with the camera's final pose and sways it from Player's
 * static movement flags.
 */
using UnityEngine;
using UnityScript.Lang;

[RequireComponent(typeof(AudioSource))]
public class Cam : MonoBehaviour {

    public AudioClip FireSound;

    private GameObject Hitsound;

    private Transform Player1;
    private Transform RailgunProj;

    private Transform WAFFEInsta1;
    private Transform WaffeInstaDummy;

    private Transform WAFFE_InstaModelMuzzle1;

    private Color MuzzleColor;

    private Transform duese1;
    private Transform duese2;

    private Transform BulletShooter;

    private Transform WeaponLoader;
    private Color WeaponLoaderColor;
    /// <summary>
    /// Follows the cooldown as 0.8 minus LeftMouseDelay, so it reads -0.2 right after a shot and
    /// climbs to 0.8 as the cooldown ends.
    /// </summary>
    public float WeaponLoaderColorAlpha;

    static public float MouseSensitivity = 1.5f;

    /// <summary>
    /// Accumulated pitch in degrees, clamped to -89..89; it is kept here because reading
    /// eulerAngles back returns 0..360 and would break the clamp.
    /// </summary>
    static public float rotateV;

    /// <summary>
    /// True only on the frame a shot is fired, so the raycast below runs once per shot.
    /// </summary>
    private bool LeftMouse;
	/// <summary>
	/// Cooldown that starts at 1 and drains at 1.5 per second, about 0.67 s between shots; a new
	/// shot needs exactly 0, which the clamp below restores.
	/// </summary>
	public float LeftMouseDelay;

    private RaycastHit hit;

    public string HitEnemy = "none";

	/// <summary>
	/// Latest wall impact point, nudged so that it changes on every wall hit.
	/// </summary>
	static public Vector3 RayHit;
	static public Vector3 RayHitOld;

    private Transform ExploChecker;

    /// <summary>
    /// Any nonzero value blocks firing and mouse look here, and Player clears its movement and jump
    /// flags.
    /// </summary>
    static public int IsDeath;

	void Start () {
        AudioListener.volume = MainSettings.InputAudioVolume;

        Application.targetFrameRate = 120;

        Player1 = 		 GameObject.Find("Player1").transform;
        RailgunProj = 	 GameObject.Find("RailgunProj").transform;
        WAFFEInsta1 = 	 GameObject.Find("WAFFEInsta1").transform;
        WaffeInstaDummy= GameObject.Find("WaffeInstaDummy").transform;

        WAFFE_InstaModelMuzzle1 = GameObject.Find("WAFFE_InstaModelMuzzle1").transform;
        // The muzzle flash takes the player's own colour with alpha 0, so it stays hidden until a
        // shot sets alpha to 1.
        MuzzleColor = MainMatchmaker.MyColor;
        MuzzleColor.a = 0;
        WAFFE_InstaModelMuzzle1.renderer.material.SetColor("_TintColor", MuzzleColor);

        duese1 = GameObject.Find("duese1").transform;
        duese2 = GameObject.Find("duese2").transform;

        BulletShooter = GameObject.Find("BulletShooter").transform;

        WeaponLoader = GameObject.Find("WeaponLoader").transform;
        // Reload indicator starts as a fully transparent light grey.
        WeaponLoaderColor = new Color(0.8f, 0.8f, 0.8f, 0);
        ExploChecker = GameObject.Find("ExploChecker").transform;

        QualitySettings.maxQueuedFrames = 0;


        Hitsound  = GameObject.Find("Main Camera/HitSound");
        // Sets a per-level reflection tint on the shared "polySurface16" object; other levels keep
        // its material colour.
        if (Application.loadedLevelName == "DM-RoomV4") {
            GameObject.Find("polySurface16").renderer.material.SetColor("_ReflectColor", new Color(0.3f, 0.2f, 0.2f));
        }
        if (Application.loadedLevelName == "DM-UbahnV1") {
            GameObject.Find("polySurface16").renderer.material.SetColor("_ReflectColor", new Color(0.1f, 0.2f, 0.3f));
        }
        if (Application.loadedLevelName == "DM-CryoV1") {
            GameObject.Find("polySurface16").renderer.material.SetColor("_ReflectColor", new Color(0f, 0.2f, 0f));
        }

        // Cleared only after every lookup above has run.
        MainMatchmaker.LevelLoading = 0;
	}
	
	void Update () {


        // Both buttons fire. LeftMouse is reset first so it stays false unless a shot actually
        // fires this frame.
        if (Input.GetMouseButton(0)  ||  Input.GetMouseButton(1)) {
            LeftMouse = false;
            if ((Cam.IsDeath == 0)  &&  (MainMatchmaker.MatchFinish == 0)) {



                if (LeftMouseDelay == 0) {
                    LeftMouse = true;
                    LeftMouseDelay = 1;

                    WeaponLoaderColorAlpha = 0;

                    // Recoil kicks the weapon to local z 0.199; the check further down watches for
                    // that exact value to start the return tween.
                    iTween.MoveTo(WAFFEInsta1.gameObject, iTween.Hash("z", 0.199f, "time", 0.08f, "islocal", true, "easetype", "easeOutQuint"));
                    iTween.RotateTo(WAFFEInsta1.gameObject, iTween.Hash("z", 11, "time", 0.3f, "islocal", true, "easetype", "easeOutQuint"));

                    iTween.ScaleTo(duese1.gameObject, iTween.Hash("y", 1.33f, "time", 0.2f, "islocal", true, "easetype", "easeOutQuint"));
                    iTween.ScaleTo(duese2.gameObject, iTween.Hash("y", 1.33f, "time", 0.2f, "islocal", true, "easetype", "easeOutQuint"));

                    MuzzleColor.a = 1;
                    WAFFE_InstaModelMuzzle1.renderer.material.SetColor("_TintColor", MuzzleColor);

                    // Random roll of the flash around its x axis so consecutive flashes look
                    // different.
                    float random = 360 * Random.value;

                    Vector3 muzzleAngles = WAFFE_InstaModelMuzzle1.transform.localEulerAngles;
                    muzzleAngles.x = random;
                    WAFFE_InstaModelMuzzle1.transform.localEulerAngles = muzzleAngles;

                    audio.PlayOneShot(FireSound);
                }
            }
        }
        else
            LeftMouse = false;

        
        // Example: right after a shot the delay is 1; at 60 fps it loses 0.025 per frame and
        // reaches 0 after about 40 frames.
        if (LeftMouseDelay != 0) {
            LeftMouseDelay = LeftMouseDelay - 1.5f * Time.deltaTime;

            Vector3 loaderScale = WeaponLoader.transform.localScale;
            // The indicator's width and depth shrink from 0.5 to 0 as the cooldown drains.
            loaderScale.x = LeftMouseDelay/2;
            loaderScale.z = LeftMouseDelay/2;
            WeaponLoader.transform.localScale = loaderScale;

            WeaponLoaderColorAlpha = 0.8f - LeftMouseDelay;

            WeaponLoaderColor.a = WeaponLoaderColorAlpha;
            WeaponLoader.renderer.material.SetColor("_TintColor", WeaponLoaderColor);


            // Flash alpha falls 6 per second, from 1 to 0 in about 0.17 s.
            MuzzleColor.a = MuzzleColor.a - 6 * Time.deltaTime;
            WAFFE_InstaModelMuzzle1.renderer.material.SetColor("_TintColor", MuzzleColor);


            if (LeftMouseDelay <= 0) {
                // Snaps the cooldown to exactly 0, which the firing check requires, and shrinks
                // the indicator to a near-zero scale.
                LeftMouseDelay = 0;

                loaderScale = WeaponLoader.transform.localScale;
                loaderScale.x = 0.0001f;
                loaderScale.z = 0.0001f;
                WeaponLoader.transform.localScale = loaderScale;
            }
           
        }

        // Once the recoil tween reaches its end value, the weapon eases back to its rest position
        // and roll over 0.4 s.
        if (WAFFEInsta1.transform.localPosition.z == 0.199f) {
            iTween.MoveTo(WAFFEInsta1.gameObject, iTween.Hash("z", 0.576f, "time", 0.4f, "islocal", true, "easetype", "easeInOutQuad"));
            iTween.RotateTo(WAFFEInsta1.gameObject, iTween.Hash("z", 0, "time", 0.4f, "islocal", true, "easetype", "easeInOutQuad"));
        }
        // Same for the nozzles: once stretched to 1.33, they ease back to scale 1.
        if (duese1.transform.localScale.y == 1.33f) {
            iTween.ScaleTo(duese1.gameObject, iTween.Hash("y", 1, "time", 0.5f, "islocal", true, "easetype", "easeInOutQuad"));
            iTween.ScaleTo(duese2.gameObject, iTween.Hash("y", 1, "time", 0.5f, "islocal", true, "easetype", "easeInOutQuad"));
        }

        // Yaw turns the player body and is copied to the camera, so both always face the same way.
        if (IsDeath == 0) {
            Player1.transform.Rotate(0, Input.GetAxis("Mouse X") * MainSettings.InputMousespeed, 0, Space.Self);
            Vector3 camAngles = transform.eulerAngles;
            camAngles.y = Player1.transform.eulerAngles.y;
            transform.eulerAngles = camAngles;
            
            // Mouse Y is negated so that pushing the mouse up tilts the view up.
            rotateV += -Input.GetAxis("Mouse Y") * MainSettings.InputMousespeed;
            if (rotateV >= 89)
                rotateV = 89;
            if (rotateV <= -89)
                rotateV = -89;
            camAngles = transform.eulerAngles;
            camAngles.x = rotateV;
            transform.eulerAngles = camAngles;
        }



        // Runs only on the frame a shot fires and only while the match is still running.
        if (LeftMouse &&  (MainMatchmaker.MatchFinish == 0) &&  Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, 0, 21)), out hit, 100, 9)) {
            Instantiate(RailgunProj, hit.point, Quaternion.LookRotation(hit.normal));
            // Player.FixedUpdate measures its distance to this point to trigger a blast jump, then
            // parks it at y 1000.
            ExploChecker.transform.position = hit.point;

            if (hit.transform.name != "mesh") {
                // Counts as an enemy hit only when the collider's name parses to 0..9997 and that
                // player's spawn-protection renderer is hidden.
                if ((UnityBuiltins.parseInt(hit.transform.name) > -1)
                    && (UnityBuiltins.parseInt(hit.transform.name) < 9998)
                    && (GameObject.Find(hit.transform.name + "Model/SpawnProtect").renderer.enabled == false))
                    {
                    HitEnemy = hit.transform.name;
                   
                    Hitsound.audio.Play();
                }
            }
            else {
                 // A second hit on the identical point is offset by 0.0001 on x, so readers of
                 // RayHit always see a new value.
                 if (RayHit == hit.point) {
                    RayHit = RayHit + new Vector3(0.0001f, 0, 0);
                } else {
                    RayHit = hit.point;
                }

                BulletShooter.transform.position = hit.point;
                // Faces the shooter into the surface, along the reversed normal.
                BulletShooter.transform.rotation = Quaternion.LookRotation(-hit.normal);
            }
        }


        // Each axis moves 12·deltaTime of the way toward the player. At 60 fps that is 0.2 per
        // frame, so a 1 m gap closes to 0.8 m; y targets 0.45 above the player's origin.
        float PlayerCamPosZS = Mathf.Lerp(transform.position.z, Player1.transform.position.z, 12 * Time.deltaTime);
        Vector3 camPos = transform.position;
        camPos.z = PlayerCamPosZS;
        transform.position = camPos;
        float PlayerCamPosYS = Mathf.Lerp(transform.position.y, Player1.transform.position.y + 0.45f, 12 * Time.deltaTime);
        camPos = transform.position;
        camPos.y = PlayerCamPosYS;
        transform.position = camPos;
        float PlayerCamPosXS = Mathf.Lerp(transform.position.x, Player1.transform.position.x, 12 * Time.deltaTime);
        camPos = transform.position;
        camPos.x = PlayerCamPosXS;
        transform.position = camPos;
	}

    void LateUpdate() {
        // Runs after Update, so the weapon copies the camera's final rotation and height for this
        // frame.
        WaffeInstaDummy.transform.rotation = transform.rotation;
        Vector3 dummyPos = WaffeInstaDummy.transform.position;
        dummyPos.y = transform.position.y;
        WaffeInstaDummy.transform.position = dummyPos;

		// Forward pulls the weapon back to z -0.08, backward pushes it to 0.08, and with neither
		// held it eases to 0, at 5·deltaTime per frame.
		if (Player.Mforward == true) {
			float swayZ = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.z, -0.08f, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.z = swayZ;
            WaffeInstaDummy.transform.localPosition = localPos;
		}
		else if (Player.Mback == true) {
			float swayZ = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.z, 0.08f, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.z = swayZ;
            WaffeInstaDummy.transform.localPosition = localPos;
		}
		else if ((Player.Mback == false) && (Player.Mforward == false)) {
			float swayZ = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.z, 0, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.z = swayZ;
            WaffeInstaDummy.transform.localPosition = localPos;
		}

		// Strafing sways the weapon to x 0.08 or -0.08, opposite to the strafe direction, and back
		// to 0 with neither held.
		if (Player.Mleft == true) {
			float swayX = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.x, 0.08f, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.x = swayX;
            WaffeInstaDummy.transform.localPosition = localPos;
		}
		else if (Player.Mright == true) {
			float swayX = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.x, -0.08f, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.x = swayX;
            WaffeInstaDummy.transform.localPosition = localPos;
		}
		else if ((Player.Mleft == false) && (Player.Mright == false)) {
			float swayX = Mathf.Lerp(WaffeInstaDummy.transform.localPosition.x, 0, 5 * Time.deltaTime);
            Vector3 localPos = WaffeInstaDummy.transform.localPosition;
            localPos.x = swayX;
            WaffeInstaDummy.transform.localPosition = localPos;
		}
    }
}
