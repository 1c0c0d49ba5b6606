// Stand-in for the Invector third-person controller asset: the characters' shared health and
// TakeDamage, which sends the damage and death messages that a fighter's prefab names (in the
// asset they are the inspector's events). No AI, movement or combat: the start's commands deal
// the blows.
using System;
using UnityEngine;

namespace Invector
{
	public class vCharacter : MonoBehaviour
	{
		public float maxHealth = 100, currentHealth = 100;
		public string onReceiveDamage, onDead;

		public void TakeDamage(int damage, bool hitReaction)
		{
			if (currentHealth <= 0)
				return;
			currentHealth = Math.Max(0, currentHealth - damage);
			if (onReceiveDamage != null)
				gameObject.SendMessage(onReceiveDamage);
			if (currentHealth == 0 && onDead != null)
				gameObject.SendMessage(onDead);
		}
	}

	public class vAISphereSensor : MonoBehaviour { }

	public class v_AIController : vCharacter
	{
		public vAISphereSensor sphereSensor;
	}

	public class v_AICompanion : vCharacter
	{
		public enum CompanionState { Stay, Follow }
		public CompanionState companionState;
	}

	public class vMeleeAttackObject : MonoBehaviour
	{
		public int damage;
	}
}

namespace Invector.CharacterController
{
	public class vThirdPersonController : vCharacter { }
	public class vLockOn : Behaviour { }
}

public class vThirdPersonCamera : MonoBehaviour
{
	public bool lockCamera;
}

public class vShooterWeapon : MonoBehaviour { }
