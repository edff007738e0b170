// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// UnityEngine.UI: Image, Text, ScrollRect as plain data behaviours.

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Text : Behaviour {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class ScrollRect : Behaviour {
		/// <summary>
		/// Only stored here, whereas Unity's setter moves the content.
		/// </summary>
		public float horizontalNormalizedPosition { get; set; }
		public Vector2 velocity { get; set; }
	}
}
