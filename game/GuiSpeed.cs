/*
 * Shows the Player1 rigidbody's speed as this object's GUI text each frame.
 */
using UnityEngine;

public class GuiSpeed : MonoBehaviour {

    private Rigidbody PlayerRigidbody;

    void Awake() {
        PlayerRigidbody = GameObject.Find("Player1").rigidbody;
    }

    void Update () {
 			guiText.text = PlayerRigidbody.velocity.magnitude.ToString();
	}
}
