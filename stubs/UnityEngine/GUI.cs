// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI, textures and input. What a
// frame draws is kept in Engine.Drawn, which is the screen; a tap goes to the first enabled Button
// of the frame that it lies in.
namespace UnityEngine {
	public class Texture : Object {
		public int width = 64;
		public int height = 32;
	}

	public class Texture2D : Texture {
	}

	public class GUIStyleState {
		public Texture2D background = new Texture2D ();
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
		public GUIStyleState active = new GUIStyleState ();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle ();
		public GUIStyle label = new GUIStyle ();
	}

	/// <summary>One thing drawn in a frame: its kind, place, skin or texture name and text.</summary>
	public class Drawing {
		public string kind;
		public Rect rect;
		public string name;
		public string text;

		public override string ToString () { return kind + " " + name + " @" + rect + (text == null ? string.Empty : " \"" + text + "\""); }
	}

	public static class GUI {
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;

		internal static bool tapped;
		internal static float tapX;
		internal static float tapY;

		public static bool Button (Rect position, string text) {
			Draw ("button", position, skin, text);
			if (enabled && tapped && position.Contains (tapX, tapY)) {
				tapped = false;
				return true;
			}
			return false;
		}

		public static void Label (Rect position, string text) {
			Draw ("label", position, skin, text);
		}

		public static void DrawTexture (Rect position, Texture image) {
			Draw ("texture", position, image, null);
		}

		private static void Draw (string kind, Rect position, Object asset, string text) {
			Engine.Drawn.Add (new Drawing { kind = kind, rect = position, name = asset ? asset.name : "(none)", text = text });
		}
	}

	public static class Input {
		internal static Vector3 mouse;
		internal static bool mouseDown;
		internal static KeyCode? key;

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown (KeyCode code) {
			return key == code;
		}
	}
}
