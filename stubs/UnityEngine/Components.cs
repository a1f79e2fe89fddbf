// Stand-in for the Unity engine: 2D physics over circle colliders, audio, particles, sprites,
// gizmos (which draw nothing) and the debug log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		static List<CircleCollider2D> colliders;
		static int seen = -1;

		// The nearest active collider on a layer in the mask that the segment meets; a ray that
		// starts inside a collider hits it.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			if (seen != Engine.changes) {
				colliders = Engine.Live().SelectMany(g => g.components.OfType<CircleCollider2D>()).ToList();
				seen = Engine.changes;
			}
			float length = Vector2.Distance(direction, new Vector2(0, 0)), nearest = float.MaxValue;
			var hit = new RaycastHit2D();
			foreach (CircleCollider2D c in colliders.Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)) {
				Vector2 p = c.transform.position;
				float fx = origin.x - p.x, fy = origin.y - p.y;
				float b = (fx * direction.x + fy * direction.y) / length, inside = fx * fx + fy * fy - c.radius * c.radius;
				if (inside > 0 && (b > 0 || b * b < inside)) continue; // outside, and heading away or passing by
				float t = inside <= 0 ? 0 : -b - (float)Math.Sqrt(b * b - inside);
				if (t <= distance && t < nearest) {
					nearest = t;
					hit.collider = c;
				}
			}
			return hit;
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays in real time, so music goes on while the game is paused.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, ignoreListenerPause;
		public float volume = 1f, minDistance = 1f, spatialBlend;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); } }

		public void Play () {
			playing = true;
			startedAt = Time.unscaledTime;
		}

		public void Stop () { playing = false; }
	}

	public class ParticleSystem : Component {
		public float duration = 1f;
		float startedAt = float.MinValue;

		public bool isPlaying { get { return Time.time - startedAt < duration; } }
		public void Play () { startedAt = Time.time; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawRay (Vector3 from, Vector3 direction) { }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.Error.WriteLine(message); }
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		List<Action> listeners = new List<Action>();
		public void AddListener (Action call) { listeners.Add(call); }
		public void Invoke () { listeners.ToList().ForEach(call => call()); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor;
	}

	// The scene wires onClick; a click invokes it only while the button is interactable.
	public class Button : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
