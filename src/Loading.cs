/*
 * Calls AdsManager.showInterstitialAdsInCounter, then loads in the background the scene whose
 * build index is GameContants.currentScene. While loading, it blinks mStart every frame and swaps
 * the splash image for a random one every 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public Text mStart;
	
	public Image mainImage;
	public Sprite[] images;
	private WaitForSeconds delay = new WaitForSeconds(1.5f);
	private int count=0;

	void Start () {

		AdsManager.Instance.showInterstitialAdsInCounter ();
		StartCoroutine (LevelCoroutine((int)GameContants.currentScene));
		StartCoroutine (showDifferentSplash());
	}

	IEnumerator LevelCoroutine(int levelName) {
		AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
		async.allowSceneActivation = true;
		while (!async.isDone) {
			mStart.enabled=!mStart.enabled;
			yield return null;
		}
	}
	
	IEnumerator showDifferentSplash()
	{
		yield return delay;
		mainImage.sprite = images [Random.Range (0, 100000) % images.Length];
		// Each call waits once and then starts a fresh copy of itself, so the image keeps changing
		// until this scene is replaced.
		StartCoroutine (showDifferentSplash ());
	}
}
