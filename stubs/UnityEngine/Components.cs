// Stand-in for the Unity engine (not Unity's code): the built-in components that the scripts reach,
// doing the plain thing. Sounds that play are kept in Engine.Sounds.
namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>Orthographic, size 5: the screen's height is 10 world units around the camera, looking along +z.</summary>
		public Ray ScreenPointToRay (Vector3 position) {
			float unitsPerPixel = 10f / Screen.height;
			Vector3 origin = transform.position + new Vector3 ((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
			return new Ray { origin = origin, direction = new Vector3 (0, 0, 1) };
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest active collider whose box the ray passes; rays go along +z, as ScreenPointToRay makes them.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			foreach (GameObject o in Engine.objects) {
				Collider c = o.GetComponent<Collider> ();
				if (c == null || !o.activeInHierarchy) continue;
				Vector3 p = c.transform.position;
				bool passes = System.Math.Abs (ray.origin.x - p.x) <= c.size.x / 2 && System.Math.Abs (ray.origin.y - p.y) <= c.size.y / 2 && p.z + c.size.z / 2 >= ray.origin.z;
				if (passes && (hit.collider == null || p.z < hit.collider.transform.position.z)) {
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class ContactPoint {
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Engine.Sounds.Add (clip ? clip.name : "(no clip)");
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip sound) {
			Engine.Sounds.Add (sound ? sound.name : "(no clip)");
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animation : Behaviour {
		internal string played;

		public void Play (string animation) {
			played = animation;
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}
}
