/*
 * Declares a private camera field and an empty Awake, so nothing runs.
 */
using UnityEngine;

public class WaffenModelFollower : MonoBehaviour {

    private Camera MainCam;

    void Awake() {
    }

}
