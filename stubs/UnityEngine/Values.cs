// Stand-in for the Unity engine (not Unity's code): the value types and enums that the scripts use.
namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString () { return "(" + x.ToString ("0.0#") + ", " + y.ToString ("0.0#") + ", " + z.ToString ("0.0#") + ")"; }
	}

	/// <summary>
	/// This struct holds no components, so identity is an empty value, while Unity's Quaternion
	/// stores x, y, z and w and its identity is (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains (float px, float py) {
			return px >= x && px < x + width && py >= y && py < y + height;
		}

		public override string ToString () { return x.ToString ("0") + "," + y.ToString ("0") + " " + width.ToString ("0") + "x" + height.ToString ("0"); }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static readonly Color yellow = new Color { r = 1, g = 0.92f, b = 0.016f, a = 1 };
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return a + (b - a) * t;
		}
	}

	public enum KeyCode { Escape }

	public enum FontStyle { Normal }

	public enum ScreenOrientation { Landscape, LandscapeLeft }

	public enum RuntimePlatform { Android, LinuxPlayer }

	public enum AudioRolloffMode { Linear }
}
