/*
 * Loads the scene named "Start" as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour {

	void Start () {
		SceneManager.LoadScene("Start");
	}
	
}
