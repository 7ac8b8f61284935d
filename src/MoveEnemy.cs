/*
 * Places the object at a start point, then moves it toward a target each frame at speed units per
 * second, switching animator triggers from "run" to "stay".
 */
using UnityEngine;

public class MoveEnemy : MonoBehaviour {

	private bool isMoving;
	private Vector3 toPos;
	public float speed = 5.0f;
	private Animator animator;

	private void Awake () {
		animator = GetComponent<Animator>();
	}

	public void MoveTo (Vector3 fromPos1, Vector3 toPos1) {
		transform.position = fromPos1;
		toPos = toPos1;
		isMoving = true;

		animator.SetTrigger("run");
	}

	private void Update () {
		if ( isMoving ) {

			transform.position = Vector3.MoveTowards(transform.position, toPos, speed * Time.deltaTime);
			// Arrival counts within 0.1 units.
			if ( Vector3.Distance(transform.position, toPos) < 0.1f ) {
				isMoving = false;

				animator.SetTrigger("stay");
			}
		}
	}
}
