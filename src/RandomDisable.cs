/*
 * Keeps its GameObject active with probability chance, and deactivates it on Awake otherwise.
 */
using UnityEngine;

public class RandomDisable : MonoBehaviour {
	[Range(0f, 1f)]
	public float chance = 0.5f;

	void Awake () {
		float result = Random.value;
		if (result > chance) {
			this.gameObject.SetActive(false);
		}
	}
}
