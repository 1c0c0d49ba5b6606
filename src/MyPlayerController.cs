/*
 * Registers a player or friend character with the PlayerUI HUD and keeps its health display
 * current. A non-friend uses vThirdPersonController and a friend uses v_AICompanion. Start caches
 * the matching component, and DamageHealthController reads it, so Start must run first.
 */
using UnityEngine;

using Invector.CharacterController;

public class MyPlayerController : MonoBehaviour
{
    public int PlayerID;
    public bool isFriend;

    public Sprite[] playerImages;

    private HUD mHUD;
    private vThirdPersonController mController;
    private Invector.v_AICompanion mFriendController;

    // Use this for initialization
    void Start()
    {
        // In MANAY_TO_MANY, lock-on is turned off for the player character but not for friends.
        if (!isFriend && GameContants.currentFightType == GameContants.FightType.MANAY_TO_MANY)
        {
            this.GetComponent<vLockOn>().enabled = false;
        }

        mHUD = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>();
        mHUD.SetCurrentPlayer(gameObject, PlayerID, playerImages);

        if (!isFriend)
        {
            mController = GetComponent<vThirdPersonController>();
            // Health is set by fight type: 2000 in MANAY_TO_MANY and 1500 in ONE_TO_MANY.
            // ONE_TO_ONE keeps the component's own values.
            if (GameContants.currentFightType == GameContants.FightType.MANAY_TO_MANY)
            {
                mController.maxHealth = 2000;
                mController.currentHealth = 2000;
            }
            else if (GameContants.currentFightType == GameContants.FightType.ONE_TO_MANY)
            {
                mController.maxHealth = 1500;
                mController.currentHealth = 1500;
            }
            mHUD.changePlayerHealth(mController.maxHealth, mController.currentHealth, PlayerID);
        }
        else
        {
            mFriendController = GetComponent<Invector.v_AICompanion>();
            mHUD.changePlayerHealth(mFriendController.maxHealth, mFriendController.currentHealth, PlayerID);
        }
    }

    public void DamageHealthController()
    {
        if (isFriend)
        {
            mHUD.changePlayerHealth(mFriendController.maxHealth, mFriendController.currentHealth, PlayerID);
        }
        else
        {
            mHUD.changePlayerHealth(mController.maxHealth, mController.currentHealth, PlayerID);
        }
    }

    public void DeathController()
    {
        // isFriend tells the HUD which side died.
        mHUD.PlayerDeathTrigger(isFriend);
    }
}
