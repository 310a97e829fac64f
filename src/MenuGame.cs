using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuGame : MonoBehaviour {
	private AudioSource aud;

	// Use this for initialization
	void Start () {
		aud = GetComponent<AudioSource> ();
	}
	void LateUpdate (){
		if (Input.GetButtonDown ("Cancel")) {
			// Leaving a level through Back calls ShowAlternating, not the Show used on the way into a level.
			FindObjectOfType<ADS> ().ShowAlternating ();
			SceneManager.LoadScene ("Main");
		}
	}
	public void onClickBack(){
		aud.Play ();
		FindObjectOfType<ADS> ().ShowAlternating ();
		SceneManager.LoadScene ("Main");
	}
}
