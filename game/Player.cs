/*
 * Turns key input into static movement flags, which Cam reads for weapon sway, and moves the
 * player with custom vertical motion instead of rigidbody gravity. Update handles input, jump
 * buffering, a short airborne grace window and the jump sound. FixedUpdate detects blast jumps
 * from the ExploChecker position that Cam sets, rises and falls by fixed steps, ramps a speed
 * multiplier, writes horizontal velocity and picks AnimState. Ground contact comes from
 * groundcoll_script, and a nonzero Cam.IsDeath clears all input.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Player : MonoBehaviour {

	public AudioClip jump;

	public float jumpsounddelay;

	static public bool Mforward;
	static public bool Mback;
	static public bool Mleft;
	static public bool Mright;

    private float speed = 26;

	private float jumpInAir = 1;

	static public float AnimState = 0.01f;

	static public bool BUTTON_JUMP_DOWN;
	public float jumpdelay;
	public float jumpspeed;
	public int jumping;

    public float Railjumpspeed;
    public int Railjumping;
    private Vector3 RailJumpVelo;

    public float makefaster = 1;
    private Transform ExploChecker;
    private Transform MainCam;

    public float rocketHit;
    private int rocket_inair;

    private Vector3 ForceSpeed;
    private Vector3 VelocitySpeed;
    private Vector3 TransformedDirection;

    static public Vector3 LastPos;

    void Start () {
        ExploChecker = 	GameObject.Find("ExploChecker").transform;
        MainCam = 		GameObject.Find("Main Camera").transform;
	}

    private RaycastHit hit;
    private float Magnituder;

	void Update () {

    
        // A key sets its flag only while the opposite key is up; with both held, the flag keeps
        // its previous value.
        if (Input.GetKey(MainSettings.InputForward)) {
            if (!Input.GetKey(MainSettings.InputBackward))
                Mforward = true;
        }
        else {
            Mforward = false;
        }
        if (Input.GetKey(MainSettings.InputBackward)) {
            if (!Input.GetKey(MainSettings.InputForward))
                Mback = true;
        }
        else {
            Mback = false;
        }
        if (Input.GetKey(MainSettings.InputLeft)) {
            if (!Input.GetKey(MainSettings.InputRight))
                Mleft = true;
        }
        else {
            Mleft = false;
        }
        if (Input.GetKey(MainSettings.InputRight)) {
            if (!Input.GetKey(MainSettings.InputLeft))
                Mright = true;
        }
        else {
            Mright = false;
        }



        // A press keeps BUTTON_JUMP_DOWN true while jumpdelay drains from 1 at 3 per second, about
        // 0.33 s, so an early press still jumps on landing.
        if (Input.GetKeyDown(MainSettings.InputJump)) {
           BUTTON_JUMP_DOWN = true;
		   jumpdelay = 1;
        }
        else {
           jumpdelay -= 3 * Time.deltaTime;
            if (jumpdelay < 0) {
                jumpdelay = 0;
                BUTTON_JUMP_DOWN = false;
            }
        }

        if (Cam.IsDeath != 0) {
            Mforward = false;
            Mback = false;
            Mleft = false;
            Mright = false;

            BUTTON_JUMP_DOWN = false;
        }

        // jumpInAir stays 1 on the ground and drains to 0 over about 0.33 s after leaving it; a
        // jump is allowed until it hits 0.
        if (groundcoll_script.Groundcollided == 1) {
            jumpInAir = 1;
        }
        else {
            jumpInAir -= Time.deltaTime * 3;
            if (jumpInAir <= 0)
                jumpInAir = 0;
        }

        if (BUTTON_JUMP_DOWN && jumpInAir != 0) {
            // Zeroed at once so a held buffer cannot trigger a second jump.
            jumpInAir = 0;
            jumpspeed = 0.14f;
            jumping = 1;

            if (jumpsounddelay == 0) {
                jumpsounddelay = 1;
                audio.PlayOneShot(jump);
            }
        }


        // The jump sound is rate-limited to one per 0.2 s.
        if (jumpsounddelay != 0) {
            jumpsounddelay = jumpsounddelay - 5 * Time.deltaTime;
            if (jumpsounddelay <= 0) {
                jumpsounddelay = 0;
            }
        }
	}

    void FixedUpdate () {
        // The player's body sits 0.45 below the camera. A shot impact within 1.3 of it starts a
        // small hop and a push of length 10 away from the impact.
        if (Vector3.Distance(ExploChecker.transform.position, MainCam.transform.position - new Vector3(0, 0.45f, 0)) <= 1.3f) {
            jumpspeed = 0.07f;
            jumping = 1;

            Railjumpspeed = 1;
            Railjumping = 1;

            RailJumpVelo = -(ExploChecker.transform.position - (MainCam.transform.position - new Vector3(0, 0.45f, 0))).normalized*10;

            Vector3 checkerPos = ExploChecker.transform.position;
            checkerPos.y = 1000;
            ExploChecker.transform.position = checkerPos;

            rocketHit = 1;
        }
        // The checker is parked every step, so an impact is tested in only the first physics step
        // after Cam places it.
        Vector3 checkerPosition = ExploChecker.transform.position;
        checkerPosition.y = 1000;
        ExploChecker.transform.position = checkerPosition;


        if (Railjumping == 1) {
            Railjumpspeed -= 0.002f;
            // The factor shrinks by 0.002 each step and multiplies the push again, so the push
            // decays on a compounding curve until the factor reaches 0.
            RailJumpVelo = RailJumpVelo * Railjumpspeed;
            if (Railjumpspeed <= 0) {
                RailJumpVelo = new Vector3(0, 0, 0);
                Railjumping = 0;
                Railjumpspeed = 0;
            }
        }

        // rocketHit drains over 25 steps; while it is nonzero, the push below is applied even with
        // no keys held.
        if (rocketHit != 0) {
            rocketHit = rocketHit - 0.04f;
            if (rocketHit <= 0)
                rocketHit = 0;
        }

	    if ((groundcoll_script.Groundcollided == 0) && (jumping == 0)) {
	        // Falling speeds up by 0.008 per step up to 0.3 units per step.
	        jumpspeed = jumpspeed + 0.008f;
            if (jumpspeed >= 0.3f)
                jumpspeed = 0.3f;
	  	    transform.Translate(0, -jumpspeed, 0);
	    }

	    if (jumping == 1) {
	        // A jump starts at 0.14 units per step and loses 0.012 each step, rising for 12 steps.
	        jumpspeed = jumpspeed - 0.012f;
	        if (jumpspeed <= 0) {
	            jumpspeed = 0;
	            jumping = 0;
    		}

	  	    transform.Translate(0, jumpspeed, 0);
	  	}
        


	    if ((groundcoll_script.Groundcollided == 1) && (jumping == 0)) {
	        jumpspeed = 0;
	        Vector3 groundPos = transform.position;
	        // Grounded and not rising, the body snaps to 0.45 above the reported ground height.
	        groundPos.y = groundcoll_script.GroundcollidedPosY + 0.45f;
	        transform.position = groundPos;
	    }


        // The multiplier grows 0.02 per step up to 2 while jumping, or while airborne with a
        // direction held; on the ground it falls 0.04 per step back to 1.
        if ((jumping == 1)  ||  (BUTTON_JUMP_DOWN == true))  {
            makefaster = makefaster + 0.02f;
            if (makefaster >= 2)
                makefaster = 2;
        }
        else if (groundcoll_script.Groundcollided == 0)  {
            if ((Mforward)  ||  (Mback)  ||  (Mleft)  ||  (Mright))  {
                makefaster = makefaster + 0.02f;
                if (makefaster >= 2)
                    makefaster = 2;
            }
        }
        else if (groundcoll_script.Groundcollided == 1)  {
            makefaster = makefaster - 0.04f;
            if (makefaster <= 1)
                makefaster = 1;
        }


        // Idle value; the checks below override it: 1 forward, 2 back, 3 left, 4 right, 6 airborne
        // and 5 rising, which wins.
        AnimState = 0.01f;

        ForceSpeed = new Vector3(0, 0, 0);
        VelocitySpeed = new Vector3(0, 0, 0);

		if (Mforward == true) {
                ForceSpeed = new Vector3(0, 0, 5);
                AnimState = 1;
        }
		if (Mback == true) {
                VelocitySpeed = new Vector3(0, 0, -speed * makefaster);
                ForceSpeed = new Vector3(0, 0, -5);
                AnimState = 2;
        }
        if (Mleft == true) {
                VelocitySpeed = new Vector3(-speed* makefaster, 0, 0);
                ForceSpeed = new Vector3(-5, 0, 0);
                AnimState = 3;
        }
		if (Mright == true) {
                ForceSpeed = new Vector3(5, 0, 0);
                VelocitySpeed = new Vector3(speed* makefaster, 0, 0);
                AnimState = 4;
        }

        if ((Mforward == true) && (Mleft == true)) {
            VelocitySpeed = new Vector3(-speed * makefaster, 0, speed * makefaster);
                
            // Diagonals use 3.5 per axis, about 4.95 in total, close to the 5 used along a single
            // axis.
            ForceSpeed = new Vector3(-3.5f, 0, 3.5f);
        }
        else if ((Mforward == true) && (Mright == true)) {
            VelocitySpeed = new Vector3((speed* makefaster)*0.25f, 0, (speed* makefaster)*0.25f);
                
            ForceSpeed = new Vector3(3.5f, 0, 3.5f);
        }


		if ((Mback == true) && (Mleft == true)) {
            VelocitySpeed = new Vector3(speed * makefaster*0.25f, 0, speed * makefaster*0.25f);
			AnimState = 2;
                
            ForceSpeed = new Vector3(-3.5f, 0, -3.5f);
        }
        else if ((Mback == true) && (Mright == true)) {
			AnimState = 2;
            VelocitySpeed = new Vector3(-(speed* makefaster)*0.25f, 0, speed * makefaster*0.25f);
                
            ForceSpeed = new Vector3(3.5f, 0, -3.5f);
        }


        // High drag on the ground stops the body quickly once no push is applied.
        if (groundcoll_script.Groundcollided == 1)
            rigidbody.drag = 99;

        if ((ForceSpeed != new Vector3(0, 0, 0))  ||  (rocketHit != 0)) {
            rigidbody.drag = 10;


            TransformedDirection = transform.TransformDirection(ForceSpeed * 1.5f * makefaster);
                
            // Only the horizontal part of the facing-relative push is used, 7.5 to 15 units per
            // second straight ahead; vertical motion comes from the Translate calls above.
            rigidbody.velocity = RailJumpVelo + new Vector3(TransformedDirection.x, 0, TransformedDirection.z);
        }

        if (groundcoll_script.Groundcollided == 0)
            AnimState = 6;
        if (jumping == 1)
            AnimState = 5;
	}
}
