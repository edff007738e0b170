// The player plays the Unity host's part: these helpers build scene objects the way the editor
// scene holds them. Art and sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	// a button's onClick that calls another object (its target may be hidden, as in Unity)
	public class OnClickTarget : MonoBehaviour
	{
		public Component target;
	}

	static class Build
	{
		// an object at a local position under parent (a root object when parent is null)
		public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool isUI = false)
		{
			GameObject go = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static T Make<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
		{
			bool isUI = typeof(T) == typeof(Image) || typeof(T) == typeof(Text);
			return Obj(name, parent, x, y, isUI).AddComponent<T>();
		}

		// a component of type T on a new object that also shows a sprite or a UI graphic
		public static T Sprite<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
		{
			T c = Make<T>(name, parent, x, y);
			(c.GetComponent<SpriteRenderer>() ?? c.gameObject.AddComponent<SpriteRenderer>()).sprite = Art(name);
			return c;
		}

		public static T UI<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
		{
			T c = Make<T>(name, parent, x, y);
			(c.GetComponent<Image>() ?? c.gameObject.AddComponent<Image>()).sprite = Art(name);
			return c;
		}

		public static Image Img(string name, Transform parent, float x = 0, float y = 0)
		{
			return UI<Image>(name, parent, x, y);
		}

		public static Text Label(string name, Transform parent, float x = 0, float y = 0, string text = "")
		{
			Text label = Make<Text>(name, parent, x, y);
			label.text = text;
			return label;
		}

		public static Sprite Art(string name)
		{
			return new Sprite { name = name };
		}

		public static AudioSource Audio(string name, Transform parent)
		{
			return Make<AudioSource>(name, parent);
		}

		// clips given as name, length, wrap mode; the first is the default clip
		public static Animation Anim(GameObject go, params object[] clips)
		{
			Animation anim = go.AddComponent<Animation>();
			for (int i = 0; i < clips.Length; i += 3)
			{
				AnimationClip clip = new AnimationClip { length = (float)clips[i + 1], wrapMode = (WrapMode)clips[i + 2] };
				anim.AddClip(clip, (string)clips[i]);
				if (i == 0)
					anim.clip = clip;
			}
			return anim;
		}

		public static GameObject Hidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		public static T Prefab<T>(T c) where T : Component
		{
			Host.MakePrefab(c.gameObject);
			return c;
		}

		public static List<Transform> List(params Component[] items)
		{
			List<Transform> list = new List<Transform>();
			foreach (Component c in items)
				list.Add(c.transform);
			return list;
		}

		// the doors that close over a scene change
		public static Transform Door(string name, float x)
		{
			GameObject door = Obj(name, null, x, 0);
			door.AddComponent<SpriteRenderer>().sprite = Art(name);
			Anim(door, "anim_Door", 1f, WrapMode.Once);
			return door.transform;
		}
	}
}
