// Stand-in for Unity's UI components (Image, Text): Unity can't run here, so nothing is drawn.
namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : MonoBehaviour {
		public string text;
	}
}
