// Replaces the first-person character package that the game is built on and that can't be had
// here: only the members the game calls, and what raises the events that GameManager counts.
using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class AI : MonoBehaviour
{
	public bool huntPlayer;
	public int factionNum = 2;
	public float attackRange = 20;
	public float listenRange = 20;
}

/// <summary>
/// What the damage classes share: ApplyDamage lowers the hit points, and the first time they reach
/// zero the object is hidden and Die raises its class's event.
/// </summary>
public abstract class Damageable : MonoBehaviour
{
	public float hitPoints = 100;
	public bool isFriend;
	public bool isRequiredEnemy = true;
	bool dead;

	public void ApplyDamage (float damage)
	{
		if (dead) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			dead = true;
			gameObject.SetActive (false);
			Die ();
		}
	}

	protected abstract void Die ();

	/// <summary>
	/// A friend's death, or an enemy's, required or not, as set on the object in the scene.
	/// </summary>
	protected void Raise (Action<bool> enemyDeath, Action friendDeath)
	{
		if (isFriend) {
			friendDeath?.Invoke ();
		} else {
			enemyDeath?.Invoke (isRequiredEnemy);
		}
	}
}

public class CharacterDamage : Damageable
{
	public static event Action<bool> OnEnemyDeath;
	public static event Action OnFriendDeath;

	protected override void Die ()
	{
		Raise (OnEnemyDeath, OnFriendDeath);
	}
}

public class BreakableObject : Damageable
{
	public static event Action<bool> OnEnemyDeath;
	public static event Action OnFriendDeath;

	protected override void Die ()
	{
		Raise (OnEnemyDeath, OnFriendDeath);
	}
}

public class ExplosiveObject : Damageable
{
	public static event Action<bool> OnEnemyDeath;

	protected override void Die ()
	{
		Raise (OnEnemyDeath, null);
	}
}

/// <summary>
/// Each shot that hits the target counts.
/// </summary>
public class ArcheryDamage : MonoBehaviour
{
	public static event Action OnArcheryHit;

	public void ApplyDamage (float damage)
	{
		OnArcheryHit?.Invoke ();
	}
}

/// <summary>
/// Food: the player walking into it eats it.
/// </summary>
public class PickUp : MonoBehaviour
{
	public static event Action OnFoodEaten;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			gameObject.SetActive (false);
			OnFoodEaten?.Invoke ();
		}
	}
}

public class FPSPlayer : MonoBehaviour
{
	public static event Action OnPlayerDeath;
	public UIHandler uiHandler;
	public float hitPoints = 100;

	public void ApplyDamage (float damage)
	{
		if (hitPoints <= 0) {
			return;
		}
		hitPoints = Math.Max (0, hitPoints - damage);
		uiHandler.UpdateHealthBar (hitPoints);
		if (hitPoints == 0) {
			OnPlayerDeath?.Invoke ();
		}
	}
}

public class PlayerWeapons : MonoBehaviour
{
	public int firstWeapon;
}

public class CameraControl : MonoBehaviour
{
	public float camSmoothSpeed;
}

public class InputControl : MonoBehaviour
{
	public class JoystickValue
	{
		public bool joystickUp;
	}

	public bool usingJoyStick = true;
	public int currentWeapon;
	public JoystickValue joystickValue = new JoystickValue ();
	public bool fireWeapon_now;
	public bool fireHold;
	public bool meleePress;
	public bool sprintHold;

	/// <summary>
	/// "Down" holds sprint, "Up" lets it go.
	/// </summary>
	public void sprintState (string state)
	{
		sprintHold = state == "Down";
	}
}
