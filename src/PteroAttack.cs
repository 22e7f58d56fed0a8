/*
 * Flies an enemy at a helper transform, currentDest, which switches between the player and a
 * random point near secondPos. When currentDest is the player it is parented to target, so it
 * tracks the player. It can also slow game time as the enemy closes in, and restore it afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PteroAttack : MonoBehaviour {
	public Transform target;
	public Transform secondPos;
	public GameObject description;
	public float range = 5f;
	private float dist;
	public float againFollowRange = 20f;
	public float maxRange = 100f;
	private float playerDist;
	public Transform currentDest;
	private float soundTime = 1.5f;
	public bool isFlying = true;
	private bool isPlayer = true;
	public bool isSLowMo;
	Animator animator;
	private bool isDestinationFound, slowMoStart;
	// Use this for initialization
	void Start () {
		if (isFlying) {
			animator = GetComponent<Animator> (); 
		}
		// A new, empty GameObject serves as the moving waypoint.
		currentDest = new GameObject ().transform;
		currentDest.position = target.position;
		currentDest.parent = target;
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<DinosaurHealth> ().dead) {
			Time.timeScale = 1f;
			if (isFlying) {
				animator.SetBool ("attack", false);

			}
			return;
		}
		if (isFlying) {
			animator.SetBool ("attack", true); 
		} 
		// The enemy does nothing while the player is beyond maxRange.
		if (CheckPlayerDistanceRange ()) {
			return;
		}
		dist = Vector3.Distance (transform.position, currentDest.position);
		// Once the enemy has moved far enough from its last waypoint, the next arrival picks a new
		// destination.
		if (dist > againFollowRange) {
			isDestinationFound = false;
			slowMoStart = false;
		}
		if (dist > range) {
			// Slow motion starts when the enemy is fewer than 7 whole units outside range and
			// heading at the player. For example, with range 5 a distance of 11.5 floors to 6 and
			// triggers it.
			if (Mathf.Floor (dist - range) < 7f && isSLowMo && Time.timeScale >= 1f && currentDest.position == target.position) {
				Time.timeScale = 0.15f;
				if (description) {
					SetDescription (true);
				}
			}
			SetSound ();
			MoveTowardsDestination ();
		} else if (dist <= range && !isDestinationFound) {
			currentDest.position = GetCurrentDestination ();
			if (currentDest.position == target.position) {
				currentDest.parent = target;
			} else {
				currentDest.parent = null; 
			}
			// Reaching a destination restores normal time.
			if (Time.timeScale < 1f && isSLowMo) {
				Time.timeScale = 1f;
			}
			isDestinationFound = true;
			slowMoStart = true;
		}
		if(isSLowMo && Time.timeScale < 1f) {
			CreateSlowMoEffect ();
		}


	}

	void MoveTowardsDestination () {
		int speed=5;
			transform.position = Vector3.MoveTowards (transform.position, currentDest.position, speed * Time.deltaTime);
			transform.LookAt (currentDest);
	}

	Vector3 GetCurrentDestination () {
		// isPlayer starts true, so the first pick is the point near secondPos, and after that
		// picks alternate. Random.Range with ints excludes the top value, so d is 10 to 29 when
		// flying and 2 to 4 otherwise. For example, d = 10 gives an offset of (30, 2, -20).
		isPlayer = !isPlayer;
		int d=isFlying ? Random.Range (10, 30) : Random.Range (2, 5);
		return !isPlayer ? secondPos.position + new Vector3 (d*3, 2f, -d*2) : target.position;
	}

	void CreateSlowMoEffect () {
		if (Time.timeScale <= 0f) {
			return;
		}
		// The rate uses scaled deltaTime, so from 0.15 the recovery toward 1 begins slowly.
		Time.timeScale = Mathf.MoveTowards (Time.timeScale, 1f, 0.15f * Time.deltaTime);
	}

	bool CheckPlayerDistanceRange () {
		 playerDist = Vector3.Distance (transform.position, target.position); 
		return playerDist > maxRange; 
	}

	void SetSound () {
		// The first sound plays after 1.5 seconds. After that, the clip replays at most every 4
		// seconds, and only when it is not already playing.
		soundTime -= Time.deltaTime;
		if (!GetComponent<AudioSource> ().isPlaying && soundTime <= 0f) {
			GetComponent<AudioSource> ().Play ();
			soundTime = 4f;
		}
	}
	public void SetDescription (bool toggle) {
		description.SetActive (toggle);
		description.GetComponentInChildren<Text> (true).text = "Attack Now!!.";
		if (toggle)
			StartCoroutine (WaitForInformation());
	}

	IEnumerator WaitForInformation ()
	{
		// WaitForSeconds uses scaled time, so during slow motion the text stays up longer than 1
		// real second.
		yield return new WaitForSeconds (1f);
		SetDescription (false);
	}
}
