// Stands in for the engine's UI system (UnityEngine.UI): plain state, nothing is drawn.
namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color (1f, 1f, 1f);
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public Sprite sprite;

		// Sprites have no pixel size here, so there is no size to take.
		public void SetNativeSize () {}
	}

	public class Toggle : Behaviour {
		public bool isOn = true;
	}

	public class InputField : Behaviour {
		public string text = "";
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor;
	}

	public class Button : Behaviour {
		public ColorBlock colors = new ColorBlock { normalColor = new Color (1f, 1f, 1f), highlightedColor = new Color (1f, 1f, 1f) };
	}
}
