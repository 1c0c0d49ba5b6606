using UnityEngine;

#region mecanim Enums
public enum vAttackType    { Unarmed, MeleeWeapon }
public enum AnimationType  { Humanoid, Generic }
public enum TPCameraMode   { FreeDirectional, FixedAngle, FixedPoint }
#endregion

#region Available enums used by Animator signnals

/// <summary>
/// use this enum to select which hand bone will be used to place your weapon on StartDamage
/// </summary>
public enum vHumanBones
{
    /// <summary>
    /// Unity stores enum fields as integers, so changing these numbers would change which bone
    /// existing assets point to.
    /// </summary>
    RightHand   = 0,
    RightLowerArm = 1,
    RightUpperArm = 2,
    RightShoulder = 3,
    LeftHand    = 4,
    LeftLowerArm = 5,
    LetfUpperArm = 6,
    LeftShoulder = 7,
    RightFoot   = 8,
    RightLowerLeg = 9,
    RightUpperLeg = 10,
    LeftFoot    = 11,
    LeftLowerLeg = 12,
    LeftUpperLeg = 13,
    Chest       = 14,
    Head        = 15
}

/// <summary>
/// use this enum to select which hit box type will be activated
/// </summary>
[System.Flags]
public enum vHitBoxType
{
    Damage = 1,
    Recoil = 2
}

#endregion

#region Available Interfaces to connect our custom ammo and ammo management systems to our shooting system.

/// <summary>
/// Inherit this interface to your component to use with the shooter system
/// </summary>
public interface vIAmmo
{
    int id { get; }
    int count { get; set; }
}

/// <summary>
/// Lets a custom ammo system decide whether a vShooterWeapon can reload and then carry out the
/// reload.
/// </summary>
public interface vIAmmoManager
{
    bool CanReload(vShooterWeapon weapon);
    void ReloadWeapon(vShooterWeapon weapon);
}

#endregion
