/*
 * Start and Update are both empty, so this component does nothing.
 */
using UnityEngine;

public class PutY1000 : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
