/*
 * A MonoBehaviour holding a Camera reference for other scripts to reach.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	public Camera cam;
}
