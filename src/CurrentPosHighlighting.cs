/*
 * Each frame snaps two highlight markers to the whole-block cells half a unit below and half a
 * unit above this object, rounding every axis to the nearest integer.
 */
using UnityEngine;

public class CurrentPosHighlighting : MonoBehaviour {
	public Transform lowerHighLight;
	public Transform upperHighLight;

	void Update () {
		lowerHighLight.position = new Vector3(
			Mathf.RoundToInt(transform.position.x),
			Mathf.RoundToInt(transform.position.y-0.5f),
			Mathf.RoundToInt(transform.position.z)
		);

		upperHighLight.position = new Vector3(
			Mathf.RoundToInt(transform.position.x),
			Mathf.RoundToInt(transform.position.y+0.5f),
			Mathf.RoundToInt(transform.position.z)
		);
	}
}
