/*
 * Registers this enemy with the HUD found by the PlayerUI tag and passes its health and death to
 * it. Start turns off the AI sphere sensor for one second and reports the starting health.
 * DamageHealthController and DeathController relay later changes through the HUD cached in Start.
 */
using UnityEngine;
using System.Collections;

public class MyEnemyController : MonoBehaviour
{
	public int EnemyID;
	public Sprite[] opponentImages;

    private HUD mHUD;
    private Invector.v_AIController mController;

	// Use this for initialization
	void Start ()
    {
        mController = GetComponent<Invector.v_AIController>();
        StartCoroutine(ActivateTheEnemy());

        mHUD = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>();
        mHUD.SetCurrentOpponent(gameObject, EnemyID, opponentImages);
        mHUD.changeOpponentHealth(mController.maxHealth, mController.currentHealth, EnemyID);
	}

    IEnumerator ActivateTheEnemy()
    {
        mController.sphereSensor.enabled = false;
        yield return new WaitForSeconds(1);
        mController.sphereSensor.enabled = true;
    }

    public void DamageHealthController()
    {
        mHUD.changeOpponentHealth(mController.maxHealth, mController.currentHealth, EnemyID);
    }

    public void DeathController()
    {
        mHUD.OpponentDeathTrigger();
    }
}
