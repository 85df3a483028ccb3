// Stand-in for the Unity engine's built-in components: 2D boxes, sprites, audio (no sound device:
// playing only marks a source playing), legacy animation and canvas groups.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider2D : Behaviour { }

	/// <summary>An axis-aligned box at its transform's world position.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;
		public bool isTrigger;

		internal bool Overlaps(BoxCollider2D other) {
			Vector3 a = transform.position + offset, b = other.transform.position + other.offset;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; }
		public Collision2D(GameObject other) { gameObject = other; }
	}

	public static class Physics2D {
		public static void IgnoreLayerCollision(int layer1, int layer2) {
			Engine.ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer { }

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float speed = 1f;
		public float time;
		public float length;
	}

	/// <summary>Keeps each clip's state; playing marks it playing, nothing is drawn.</summary>
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip mainClip;
		public bool isPlaying { get; private set; }
		public AnimationClip clip {
			get { return mainClip; }
			set { mainClip = value; AddClip(value, value.name); }
		}
		public void AddClip(AnimationClip newClip, string newName) { states[newName] = new AnimationState { length = newClip.length }; }
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool Play() { isPlaying = true; return true; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		public void Stop() { isPlaying = false; Rewind(); }
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}
}
