/*
 * Pulses this renderer's grey brightness between 0.5 and 1 at one unit per second, so each
 * half-cycle lasts half a second.
 */
using UnityEngine;

public class PressFireToRespawn : MonoBehaviour {

    private float col = 0.5f;
    private int colAA = 1;

	void Start () {
	}

	void Update () {
		if (colAA == 1) {
			col += Time.deltaTime;
			if (col >= 1)
				colAA=0;
		}
		if (colAA == 0) {
			col -= Time.deltaTime;
			if (col <= 0.5f)
				colAA=1;
		}

		renderer.material.color = new Color(col, col, col, 1);
	}
}
