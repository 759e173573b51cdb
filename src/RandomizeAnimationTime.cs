/*
 * Starts the named animation on layer 0 at a random normalized time.
 */
using UnityEngine;

public class RandomizeAnimationTime : MonoBehaviour {

	public Animator anim;
	public string animationName;

	void Start () {
		anim.Play(animationName, 0, Random.value);
	}

}
