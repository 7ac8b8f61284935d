/*
 * A falling coin effect that drops and spins at random rates, gains 10 units/s of speed each
 * frame, and destroys itself once it is below y -2000.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour {

	private RectTransform rt;
	private float speed;
	private float rotateSpeed;

	void Start () {
		rt = GetComponent<RectTransform> ();
		speed = Random.Range (700f, 1500f);
		rotateSpeed = Random.Range (100f, 300f);
	}

	void Update () {
		rt.anchoredPosition = new Vector2 (rt.anchoredPosition.x, rt.anchoredPosition.y - speed * Time.deltaTime);
		rt.localEulerAngles = new Vector3 (0, 0, rt.localEulerAngles.z + rotateSpeed * Time.deltaTime);
		speed += 10;
		if (rt.anchoredPosition.y < -2000) {
			Destroy (gameObject);
		}
	}
}
