/*
 * Moves a platform from a start point toward a target each frame, showing one of two trails chosen
 * by direction and hiding both on arrival. MoveAndRemoveWithDelay schedules a 20-unit rise, and
 * four seconds later the platform is destroyed with every spear registered through
 * AddedConnectedSpear.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovePlatform : MonoBehaviour {

	private bool isMoving;
	private Vector3 toPos;

	public TrailRenderer trailHorizontal;
	public TrailRenderer trailVertical;
	public float speed = 5.0f;

	public Ragdoll ragdoll;
	public List<Spear> connectedSpears = new List<Spear>();

	/// <summary>
	/// Both trails start hidden; the null checks let a platform lack either one.
	/// </summary>
	private void Awake () {
		if ( trailVertical ) {
			trailVertical.gameObject.SetActive(false);
		}
		if ( trailHorizontal ) {
			trailHorizontal.gameObject.SetActive(false);
		}
	}

	public void MoveTo (Vector3 fromPos1, Vector3 toPos1, bool isHorizontal) {
		transform.position = fromPos1;
		toPos = toPos1;
		isMoving = true;

		if ( isHorizontal ) {
			trailVertical.gameObject.SetActive(false);
			trailHorizontal.gameObject.SetActive(true);
			// Clear drops points left from an earlier move so the new trail starts at fromPos1.
			trailHorizontal.Clear();
			Debug.Log("isHorizontal = true");
		} else {
			trailHorizontal.gameObject.SetActive(false);
			trailVertical.gameObject.SetActive(true);
			trailVertical.Clear();
			Debug.Log("isHorizontal = false");
		}
	}

	private void Update () {
		if ( isMoving ) {

			transform.position = Vector3.MoveTowards(transform.position, toPos, speed * Time.deltaTime);
			if ( Vector3.Distance(transform.position, toPos) < 0.1f ) {
				isMoving = false;

				if ( trailVertical ) {
					trailVertical.gameObject.SetActive(false);
				}
				if ( trailHorizontal ) {
					trailHorizontal.gameObject.SetActive(false);
				}
				Debug.Log("DISABLED");
			}
		}
	}

	public void MoveAndRemoveWithDelay (float delay) {
		Invoke("MoveAndRemove", delay);
	}

	private void MoveAndRemove () {
		MoveTo(transform.position, new Vector3(transform.position.x, transform.position.y + 20.0f, transform.position.z), false);
		// At the default speed of 5 the 20-unit rise takes exactly these four seconds.
		Invoke("DestroyThis", 4.0f);
	}

	public void AddedConnectedSpear (Spear spear) {
		connectedSpears.Add(spear);
	}

	public void DestroyThis () {
		foreach ( var c in connectedSpears) {
			Destroy(c.gameObject);
		}
		Destroy(gameObject);
	}
}
