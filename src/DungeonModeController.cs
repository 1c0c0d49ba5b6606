/*
 * Releases the enemies under this object one child at a time and opens the blocking wall for 1.5
 * seconds on each step. Once every child has been used, it shows the level complete dialog.
 */
using UnityEngine;
using System.Collections;

public class DungeonModeController : MonoBehaviour {

	public int totalEnemies;
	public int currentEnemyIndex;
	public GameObject blockinkWall;

	void Start () {
		totalEnemies = transform.childCount;
	}

	public void activateNextEnemy()
	{
		// With three children, the first three calls wake children 0, 1 and 2. The fourth call
		// finds the index equal to the count and ends the level.
		if (currentEnemyIndex == totalEnemies) {
			GameObject.FindGameObjectWithTag ("PlayerUI").GetComponent<HUD> ().showLevelCompleteDialogWithDelay (1f);
		} else {
			transform.GetChild(currentEnemyIndex).GetComponent<Invector.v_AIController>().sphereSensor.GetComponent<SphereCollider>().enabled=true;
			blockinkWall.SetActive(false);
			StartCoroutine(BlockingWallActivated());
			currentEnemyIndex++;
		}
	}
	IEnumerator BlockingWallActivated()
	{
		yield return new WaitForSeconds (1.5f);
		blockinkWall.SetActive(true);
	}
}
