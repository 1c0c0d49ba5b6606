/*
 * A thrown melee projectile. In about half the spawns, Awake switches on one random inner camera,
 * hides the first child's renderer and gives it the matching texture. After Start, FixedUpdate
 * pushes the object forward on every physics step until it hits an enemy. A hit counts only after
 * releaseTime has passed and deals the attack object's damage once, and then the object is
 * destroyed almost at once. Without a hit, it is removed after DestroyTime seconds.
 */
using UnityEngine;
using System.Collections;
using Invector;

public class DestoryWeapon : MonoBehaviour {

	public vMeleeAttackObject attackObject;
	private bool isReleased;
	public float DestroyTime = 10f;
	public float releaseTime = 0.2f;
	private bool isCollide;

	public GameObject[] innerCameras;
	private WaitForSeconds camDelay = new WaitForSeconds(1f);
	public Texture[] shurikenTxt;
	

	void Awake () {
		// Random.Range with int arguments excludes the upper bound, so values run from 0 to 9999.
		// An odd value, drawn about half the time, takes this branch.
		if(Random.Range(0,10000)%2==1)
		{
			if(innerCameras!=null&&innerCameras.Length>0)
			{
				int selectCamInt = Random.Range(0,10000)%innerCameras.Length;
				innerCameras [selectCamInt].SetActive (true);
				transform.GetChild(0).GetComponent<Renderer> ().enabled = false;
				// shurikenTxt is indexed with the camera index, so it needs at least as many
				// entries as innerCameras.
				transform.GetChild(0).GetComponent<Renderer> ().material.mainTexture = shurikenTxt[selectCamInt];

			}
		}
	}

	void Start () {
		isReleased = false;
		StartCoroutine (SetWeaponRelease ());
		StartCoroutine (DestoryWeaponOnTimeComplete());
	}

	IEnumerator showInnerCamera()
	{
		transform.GetChild (1).gameObject.SetActive (true);
		yield return camDelay;
		transform.GetChild (1).gameObject.SetActive (false);
	}

	IEnumerator SetWeaponRelease()
	{
		yield return new WaitForSeconds (releaseTime);
		isReleased = true;
	}

	void FixedUpdate()
	{
		if(!isCollide)
		transform.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 200f, ForceMode.Acceleration);
	}

	void OnTriggerEnter(Collider collision)
	{
		// With releaseTime 0.2, a trigger entered in the first 0.2 seconds after Start is ignored.
		// isCollide blocks any second hit.
		if (isReleased&&collision.tag=="Enemy"&&!isCollide) {
			isCollide=true;
			collision.GetComponent<Invector.v_AIController>().TakeDamage(attackObject.damage,false);
			// The coroutine started in Start keeps waiting. This second one uses the shortened
			// time and destroys the object after 0.001 seconds.
			DestroyTime=0.001f;
			StartCoroutine (DestoryWeaponOnTimeComplete());
		}
	}
	IEnumerator DestoryWeaponOnTimeComplete()
	{
		yield return new WaitForSeconds (DestroyTime);
		Destroy (gameObject);
	}
}
