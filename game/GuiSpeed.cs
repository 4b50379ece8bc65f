using UnityEngine;

/// <summary>
/// Shows Player1's rigidbody speed in units per second, every frame.
/// </summary>
public class GuiSpeed : MonoBehaviour {

    private Rigidbody MainCam;

    void Awake() {
        MainCam = GameObject.Find("Player1").rigidbody;
    }

    void Update () {
 			guiText.text = MainCam.velocity.magnitude.ToString();
	}
}
