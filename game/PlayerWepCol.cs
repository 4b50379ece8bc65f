/*
 * On awake, tints this renderer's specular and reflection colours with the local player's colour.
 */
using UnityEngine;

public class PlayerWepCol : MonoBehaviour {

	void Awake () {
		renderer.material.SetColor("_SpecColor", MainMatchmaker.MyColor);
        renderer.material.SetColor("_ReflectColor", MainMatchmaker.MyColor);
		
	}
}
