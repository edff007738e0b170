// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// UnityEngine.UI: Image, Text, ScrollRect as plain data behaviours.
using System;

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			var i = (Image)src;
			sprite = i.sprite;
			color = i.color;
		}
	}

	public class Text : Behaviour {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			var t = (Text)src;
			text = t.text;
			color = t.color;
		}
	}

	public class ScrollRect : Behaviour {
		public float horizontalNormalizedPosition { get; set; }
		public Vector2 velocity { get; set; }
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			var s = (ScrollRect)src;
			horizontalNormalizedPosition = s.horizontalNormalizedPosition;
			velocity = s.velocity;
		}
	}
}
