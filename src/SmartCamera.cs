/*
 * Moves an orthographic camera between main, shop and play views by tweening its size and an
 * anchor together over half a second. The camera keeps the anchor at its lower-left corner, and
 * after each tween the borders are recomputed for GamePlayManager and four corner markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmartCamera : MonoBehaviour {

	private Camera cam;
	public Transform target;
	public Transform anchor;
	private Vector3 beginAnchorPosition;

	private float mainOrthoSize = 5.0f;
	private float shopOrthoSize = 3.0f;
	private float playOrthoSize = 7.0f;

	private float duration = 0.5f;

	public Transform leftBot;
	public Transform leftTop;
	public Transform rightBot;
	public Transform rightTop;

	private void Awake () {
		cam = GetComponent<Camera>();
		beginAnchorPosition = anchor.position;

		// Play size keeps the half-width at 13 units; at ratio 1.78 this gives about 7.3.
		float ratio = (float) Screen.width / Screen.height;
		playOrthoSize = 13.0f / ratio;
	}

	private void Start () {
		cam.orthographicSize = mainOrthoSize;
		GoToAnchor();
	}

	public void ToMain () {
		StartCoroutine(OrthographicSizeToTime(duration, mainOrthoSize, beginAnchorPosition));
	}
	public void ToShop () {
		StartCoroutine(OrthographicSizeToTime(duration, shopOrthoSize, CalculateAnchorPositionForShop(shopOrthoSize)));
	}
	public void ToPlay () {
		StartCoroutine(OrthographicSizeToTime(duration, playOrthoSize, beginAnchorPosition));
	}

	/// <summary>
	/// Offsets the camera from the anchor by half-width and half-height, e.g. size 5 at ratio 2
	/// puts it 10 right and 5 up.
	/// </summary>
	private void GoToAnchor () {
		float ratio = (float) Screen.width / Screen.height;
		float x = anchor.localPosition.x + (cam.orthographicSize * ratio);
		float y = anchor.localPosition.y + cam.orthographicSize;
		float z = transform.position.z;

		transform.position = new Vector3(x, y, z);
	}

	private IEnumerator OrthographicSizeToTime (float time, float to, Vector3 needAnchorPos) {
		float currentTime = 0.0f;
		float from = cam.orthographicSize;

		Vector3 fromAnchorPos = anchor.position;

		// The loop runs at least one frame; Lerp clamps the fraction, and the assignments after it
		// set exact end values.
		do {
			cam.orthographicSize = Mathf.Lerp(from, to, (currentTime/time));
			anchor.position = Vector3.Lerp(fromAnchorPos, needAnchorPos, currentTime/time);
			GoToAnchor();

			currentTime += Time.deltaTime;
			yield return null;
		} while (currentTime <= time);
		cam.orthographicSize = to;
		anchor.position = needAnchorPos;
		GoToAnchor();

		RecalculateBorders();

		yield return null;
	}

	private void RecalculateBorders () {
		// View half-extents in world units; insets shrink them, and the gameplay bottom is fixed
		// at -6.1 while markers use bottomInset.
		float w = cam.orthographicSize * Screen.width / Screen.height;
		float h = cam.orthographicSize;

		float leftInset = 12.0f;
		float rightInset = 3.0f;
		float topInset = 5.0f;
		float bottomInset = 3.0f;
		float botPlatform = -6.1f;

		GamePlayManager.instance.SetBorders(-w + transform.position.x + leftInset, w + transform.position.x - rightInset, h + transform.position.y - topInset, botPlatform);

		leftBot.position	= new Vector3(-w + transform.position.x + leftInset, -h + transform.position.y + bottomInset, 0.0f);
		leftTop.position	= new Vector3(-w + transform.position.x + leftInset, h + transform.position.y - topInset, 0.0f);
		rightBot.position 	= new Vector3(w + transform.position.x - rightInset, -h + transform.position.y + bottomInset, 0.0f);
		rightTop.position 	= new Vector3(w + transform.position.x - rightInset, h + transform.position.y - topInset, 0.0f);
	}

	private Vector3 CalculateAnchorPositionForShop (float orthoSize) {
		float ratio = (float) Screen.width / Screen.height;
		float w = orthoSize * ratio;
		float h = orthoSize;
		float zoomKoef = 2.75f;

		// For size 3 at ratio 2, w is 6, so the anchor lands 3.3 left of the target and 0.625
		// below it.
		return new Vector3(target.position.x - 0.275f * w * 2, target.position.y + zoomKoef / 2 - h + 1.0f, anchor.position.z);
	}
}
