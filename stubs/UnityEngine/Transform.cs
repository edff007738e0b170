// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// Transform hierarchy: local TRS, world TRS computed through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = new Vector3(1f, 1f, 1f);
		Quaternion lr = Quaternion.identity;
		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		internal Quaternion localRotation { get { return lr; } set { lr = value.Safe(); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		/// <summary>
		/// Scales are multiplied per axis, so a rotated parent with uneven scale gives a different
		/// result than Unity, whose lossyScale comes from the full world matrix.
		/// </summary>
		internal Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 position {
			get { return par == null ? lp : par.rotation * Vector3.Scale(par.lossyScale, lp) + par.position; }
			set { lp = par == null ? value : Vector3.InvScale(par.lossyScale, Quaternion.Inverse(par.rotation) * (value - par.position)); }
		}
		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value.Safe() : Quaternion.Inverse(par.rotation) * value.Safe(); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			AttachTo(p);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				ls = p == null ? wsc : Vector3.InvScale(p.lossyScale, wsc);
			}
			Host.AwakeTree(gameObject);
		}
		internal void AttachTo(Transform p) {
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }

		// In local space: rotated by the rotation, not scaled.
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		internal override void CopyFrom(Component src, Func<object, object> remap) {
			var t = (Transform)src;
			lp = t.lp; lr = t.lr; ls = t.ls;
		}
	}

	public class RectTransform : Transform {
		internal RectTransform() { }
		public Vector2 sizeDelta { get; set; }
		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			sizeDelta = ((RectTransform)src).sizeDelta;
		}
	}
}
