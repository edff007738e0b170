// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// Camera, Animation, audio, renderers and assets: plain data, no rendering and no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Orthographic camera over a 1280x720 screen.
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// Fixed at 1280 in this stub; in Unity, pixelWidth follows the screen and the camera's
		/// viewport.
		/// </summary>
		public int pixelWidth { get { return 1280; } }
		public int pixelHeight { get { return 720; } }
		// The first live, active and enabled camera of the scene.
		public static Camera main {
			// Takes any enabled camera on an active object, while Unity's Camera.main takes only
			// one tagged MainCamera.
			get {
				foreach (var g in Host.Objects)
					if (g.activeInHierarchy) foreach (var c in g.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}
		float HalfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }
		// Origin: the world point under the screen point, at the camera's z; direction +z.
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 c = transform.position;
			// Ignores the camera's rotation and always points along +z, while Unity's ray follows
			// the camera's orientation.
			return new Ray(new Vector3(c.x + (position.x / pixelWidth * 2f - 1f) * HalfWidth, c.y + (position.y / pixelHeight * 2f - 1f) * orthographicSize, c.z), Vector3.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / HalfWidth + 1f) * 0.5f * pixelWidth, ((position.y - c.y) / orthographicSize + 1f) * 0.5f * pixelHeight, position.z - c.z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip {
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState {
		internal AnimationClip clip;
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float length { get { return clip.length; } }
		// Its wrap mode, else the clip's, else Once.
		internal WrapMode Effective { get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	// Named clips; time advances each frame; a Once state stops when its time leaves [0, length].
	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName });
		}
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

		// Stops the other states; a state not playing restarts at 0 (at its length if its speed < 0).
		public bool Play(string animation) { return Play(this[animation]); }
		public bool Play() { return Play(states.FirstOrDefault(s => s.clip == clip && clip != null)); }
		bool Play(AnimationState state) {
			if (state == null) return false;
			foreach (var s in states) if (s != state) { s.enabled = false; s.time = 0f; }
			if (!state.enabled) state.time = state.speed < 0f ? state.length : 0f;
			state.enabled = true;
			return true;
		}
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0f; } }

		internal void Advance(float dt) {
			foreach (var s in states) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				var mode = s.Effective;
				// PingPong wraps like Loop here, where Unity plays it forward and back.
				if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && s.length > 0f) {
					s.time %= s.length;
					if (s.time < 0f) s.time += s.length;
				} else if (mode != WrapMode.ClampForever && (s.time > s.length || s.time < 0f)) {
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			states = ((Animation)src).states.Select(s => s.Copy()).ToList();
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop here; in Unity it turns false when a clip that does not
		/// loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
	}

	public class Material : Object {
		internal Material() { }
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component {
		Material mat;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get { return mat ?? (mat = new Material { name = "Material" }); } }
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			var r = (Renderer)src;
			if (r.mat != null) mat = new Material { name = r.mat.name, color = r.mat.color };
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object {
		public Sprite() { }
	}

	public class Texture2D : Object {
		public Texture2D() { }
	}

	public class Canvas : Behaviour {
		public int sortingOrder { get; set; }
	}
}
