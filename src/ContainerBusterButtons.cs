/*
 * Creates a button for each open buster, lays the buttons out toward the left and staggers when
 * their show animations start.
 */
using UnityEngine;

public class ContainerBusterButtons : MonoBehaviour {

	public ButtonBuster prefabButtonBuster;

	void Start () {
		
		// Buttons sit 195 units apart and appear 0.1 s apart, so the first is at x -120 after 2 s
		// and the second at -315 after 2.1 s; locked busters take no slot.
		int nextPosition = -120;
		float delayShow = 2;
		float delayStepShow = 0.1f;
		foreach (BusterInfo info in SkinsManager.instance.busters) {
			if (info.isOpen) {
				ButtonBuster button = Instantiate (prefabButtonBuster, transform);
				button.Refresh (info, delayShow);
				RectTransform rt = button.GetComponent<RectTransform> ();
				if (rt) {
					rt.anchoredPosition = new Vector2 (nextPosition, 90);
				}
				nextPosition -= 195;
				delayShow += delayStepShow;
			}
		}

	}

}
