/*
 * Slides a UI panel in from a random side each time it is enabled. On exitAnimation it slides out
 * to a random side, and then iTween calls hideObject by name to deactivate it.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour {

	void OnEnable()
	{
		playAnimation ();
	}

	void playAnimation()
	{
		// Values run from 1 to 9999, so a remainder of 0 falls to the final else branch. Each of
		// the four directions has near-equal odds.
		int selectEntry = Random.Range (1, 10000)%4;
		gameObject.GetComponent<RectTransform> ().localPosition =  new Vector3 (0f, 0f, 0f);
		if (selectEntry == 1) {
			iTween.MoveFrom(gameObject,iTween.Hash("x",0f, "time",2f));
		} else if (selectEntry==2) {
			iTween.MoveFrom(gameObject,iTween.Hash("y",0f, "time",2f));
		}else if (selectEntry==3) {
			iTween.MoveFrom(gameObject,iTween.Hash("y",Screen.height, "time",2f));
		}else  {
			iTween.MoveFrom(gameObject,iTween.Hash("x",Screen.width, "time",2f));
		}
	}

	public void exitAnimation()
	{
		int selectEntry = Random.Range (1, 10000)%4;
		if (selectEntry == 1) {
			// The oncomplete string must match the name of hideObject. Renaming that method stops
			// the panel from being hidden after it leaves.
			iTween.MoveTo(gameObject,iTween.Hash("x",Screen.width*2, "time",1.25f, "oncomplete", "hideObject"));
		} else if (selectEntry==2) {
			iTween.MoveTo(gameObject,iTween.Hash("y",-(Screen.height*2), "time",1.25f, "oncomplete", "hideObject"));
		}else if (selectEntry==3) {
			iTween.MoveTo(gameObject,iTween.Hash("y",Screen.height*2, "time",1.25f, "oncomplete", "hideObject"));
		}else  {
			iTween.MoveTo(gameObject,iTween.Hash("x",-(Screen.width*2), "time",1.25f, "oncomplete", "hideObject"));
		}
	}

	public void hideObject()
	{
		gameObject.SetActive (false);
	}
}
