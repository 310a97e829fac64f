/*
 * Lets the player drag the ball with the pointer and reacts to what it touches, using objects
 * matched by name. Touching "level" puts the ball back where it started. "finish" and "finish_2"
 * show an ad and load the next level. "finish3" shows the scream object and returns to Main five
 * seconds later. The tutorial shows until the player first drags the ball.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour {
	private Vector3 _begin;
	public GameObject _screame;
	public GameObject tutorial;
	/// <summary>
	/// Read as 1 until the first drag stores 0, so the tutorial shows only before that first drag.
	/// </summary>
	private int rule;
	void Awake(){
		rule = PlayerPrefs.GetInt("rule", 1);
	}
	// Use this for initialization
	void Start () {
		_begin = transform.position;
		if (rule == 1) {
			tutorial.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// The ball moves only while the pointer is inside its sprite bounds, so a drag that
		// outruns it stops moving it.
		bool overBall = GetComponent<SpriteRenderer> ().bounds.Contains (mousePosition);
		if (overBall && Input.GetButton ("Fire1")) {
			if (rule == 1){
				Destroy(tutorial);
				PlayerPrefs.SetInt ("rule", 0);
			}
			// Keeps the ball's own z so its depth does not change while it is dragged.
			transform.position = new Vector3 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, transform.position.z);
		}
	}
	void OnCollisionEnter2D(Collision2D theCollision) {
		if (theCollision.gameObject.name.Equals ("level")) {
			transform.position = _begin;
		} else if (theCollision.gameObject.name.Equals("finish")) {
			FindObjectOfType<ADS> ().Show ();
			SceneManager.LoadScene ("Game1_2");
		} else if (theCollision.gameObject.name.Equals("finish3")) {
			_screame.SetActive (true);
			StartCoroutine (RestartGame());
		} else if (theCollision.gameObject.name.Equals("finish_2")){
			FindObjectOfType<ADS> ().Show ();
			SceneManager.LoadScene ("Game2_2");
		}
	}
	/// <summary>
	/// Waits five seconds, raises countADS, shows an ad, then loads Main.
	/// </summary>
	IEnumerator RestartGame() {
		while (true) {
			yield return new WaitForSeconds(5);
			FindObjectOfType<ADS> ().countADS++;
			FindObjectOfType<ADS> ().Show ();
			SceneManager.LoadScene ("Main");
		}
	}
}
