/*
 * When a Player-tagged collider enters, the companion is set to Follow and this GameObject is
 * destroyed, so the trigger fires only once.
 */
using UnityEngine;

public class MakeFriendWithYou : MonoBehaviour
{
    public Invector.v_AICompanion companion;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            companion.companionState = Invector.v_AICompanion.CompanionState.Follow;
            Destroy(this.gameObject);
        }
    }
}
