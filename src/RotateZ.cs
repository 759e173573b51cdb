/*
 * Rotates by rotateSpeed Euler degrees per frame, so the speed depends on frame rate.
 */
using UnityEngine;

public class RotateZ : MonoBehaviour {
	public Vector3 rotateSpeed = Vector3.zero;

	void Update () {
		transform.Rotate(rotateSpeed);
	}
}
