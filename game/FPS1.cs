/*
 * Writes a smoothed frame rate to the static Fps string every half second, averaging
 * timeScale/deltaTime over that window's frames.
 */
using UnityEngine;

public class FPS1 : MonoBehaviour {

    static public string Fps = "0.0";
    private float updateInterval = 0.5f;
    
    private float accum = 0;
    private int frames = 0;
    private float timeleft;

	void Start () {
        timeleft = updateInterval;
	}

	void Update () {
		timeleft -= Time.deltaTime;
        // Example: 25 frames of 0.02 s each add 50 apiece, so Fps becomes "50".
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
 
        if( timeleft <= 0.0f )
        {
            Fps = ( accum / frames).ToString("f0");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
	}
}
