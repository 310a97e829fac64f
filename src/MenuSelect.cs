using System.Collections;
using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MenuSelect : MonoBehaviour {
	private AudioSource aud;
	/// <summary>
	/// Stays 1 until a rewarded video is watched to the end; then 0 is stored and level 2 stays
	/// open.
	/// </summary>
	private int AdVideo;
	public GameObject dial_ads;
	private bool adsWaiting;
	void Awake(){
		AdVideo = PlayerPrefs.GetInt ("AdVideo", 1);
	}
	// Use this for initialization
	void Start () {
		aud = GetComponent<AudioSource> ();
		if (AdVideo == 0) {
			// Once the reward is stored, the lock overlay is removed every time this scene opens.
			Destroy (GameObject.Find ("lock"));
		}
	}
	public void onClickSelect1(){
		aud.Play ();
		FindObjectOfType<ADS> ().Show ();
		SceneManager.LoadScene ("Game1_1");
	}
	public void onClickSelect2(){
		aud.Play ();
		if (AdVideo == 0) {
			FindObjectOfType<ADS> ().Show ();
			SceneManager.LoadScene ("Game2_1");
		} else {
			// Level 2 is still locked, so ask whether to watch a rewarded video.
			dial_ads.SetActive (true);
		}
	}
	public void onClickBack(){
		aud.Play ();
		FindObjectOfType<ADS> ().ShowAlternating ();
		SceneManager.LoadScene ("Main");
	}
	public void onClickAdsYes(){
		aud.Play ();
		// A second tap while the video is awaited starts no second one.
		if (!adsWaiting) {
			adsWaiting = true;
			StartCoroutine (ShowADS ());
		}
	}
	//Показывает рекламу.
	IEnumerator ShowADS(){
		//Проверяем инициализирована ли реклама и готова ли она к показу, если нет ждем.
		while (!Advertisement.isInitialized || !Advertisement.IsReady ()) {
			// Polls twice a second until the ad is ready; the dialog stays visible while waiting.
			yield return new WaitForSeconds (0.5f);
		}

		//Если реклама готова и инициализирована подготавливаем параметры и показываем рекламу
		ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show ("rewardedVideo", options);
		adsWaiting = false;
		dial_ads.SetActive (false);
	}

	/// <summary>
	/// Обработчик события закрытия ролика.
	/// В зависимости от результата просмотра вознаграждает игрока.
	/// </summary>
	/// <param name="result">Результат просмотра ролика</param>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			//Вызываем медод вознагражения, например насчитываем монеты, бесплатная жизнь, ускорение и тд.
			Destroy (GameObject.Find("lock"));
			// The field is set too, so level 2 opens during this same visit without reloading the
			// scene.
			AdVideo = 0;
			PlayerPrefs.SetInt ("AdVideo", 0);
			break;
		// Skipped or failed views grant nothing, and the lock stays.
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	public void onClickAdsNo(){
		aud.Play ();
		dial_ads.SetActive (false);
	}
	void LateUpdate (){
		if (Input.GetButtonDown ("Cancel")) {
			// Cancel closes the ad dialog first and leaves the scene only when the dialog is
			// already hidden.
			if (dial_ads.activeSelf) {
				dial_ads.SetActive (false);
			} else {
				FindObjectOfType<ADS> ().ShowAlternating ();
				SceneManager.LoadScene ("Main");
			}
		}
	}
}
