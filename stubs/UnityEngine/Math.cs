// A plain stand-in for the Unity engine, not Unity itself: vectors, rotations, colours and ray casts
// against collider boxes, with only the members that the scripts and example/ call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return a * (1f / f); }

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Turns z degrees about Z, then x about X, then y about Y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(new Vector3(0f, 1f, 0f), y) * Axis(new Vector3(1f, 0f, 0f), x) * Axis(Vector3.forward, z);
		}

		static Quaternion Axis(Vector3 axis, float degrees) {
			float half = degrees * MathF.PI / 360f;
			Vector3 v = axis * MathF.Sin(half);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
		}

		/// <summary>The rotation whose forward is direction, with no roll.</summary>
		public static Quaternion LookRotation(Vector3 direction) {
			// A zero direction divides by a zero magnitude and gives NaN angles here; Unity
			// returns the identity rotation for it.
			return Euler(-MathF.Asin(direction.y / direction.magnitude) * 180f / MathF.PI, MathF.Atan2(direction.x, direction.z) * 180f / MathF.PI, 0f);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			// Math.Clamp throws when min exceeds max, whereas Unity's Mathf.Clamp does not throw.
			return Math.Clamp(value, min, max);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static Color red { get { return new Color { r = 1f, a = 1f }; } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest active collider whose box, its position +/- localScale / 2, the ray passes
		/// through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject g in GameObject.scene) {
				Collider c = g.GetComponent<Collider>();
				if (!g.activeSelf || c == null || !c.enabled)
					continue;
				Vector3 low = g.transform.position - g.transform.localScale / 2f, high = low + g.transform.localScale;
				// Because near starts at 0, a ray whose origin lies inside a box hits that box;
				// Unity's Raycast does not report colliders that the ray starts inside.
				float near = 0f, far = best;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0f) {
						if (o < low[i] || o > high[i])
							far = -1f;
						continue;
					}
					float t1 = (low[i] - o) / d, t2 = (high[i] - o) / d;
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near <= far) {
					best = near;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
