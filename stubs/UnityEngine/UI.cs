// A plain stand-in for the Unity engine's UI components; art is a named placeholder.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public Image image { get { return GetComponent<Image>(); } }
	}
}
