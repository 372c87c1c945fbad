// Stand-in for the Unity engine (not Unity's code): assets, renderers, animation, particles,
// sound and 2D colliders, each holding just the state that the game's scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>Keeps the parameters that were set, so that they can be read back.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
	}

	/// <summary>Plays for duration seconds of game time, from each Play, and from its creation when
	/// it plays on awake.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool playOnAwake = true;
		[NonSerialized] float created = Engine.clock, playedAt = float.MinValue;
		public void Play() { playedAt = Engine.clock; }
		public bool IsAlive() { return Engine.clock < Math.Max(playedAt, playOnAwake ? created : float.MinValue) + duration; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	/// <summary>A box of the given size around the object's position.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		internal bool Touches(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}
}
