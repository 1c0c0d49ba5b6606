/*
 * Declares three melee modes: defense only, attack only, or both.
 */
using UnityEngine;

public enum vMeleeType
{
    OnlyDefense,
    OnlyAttack,
    AttackAndDefense
}
