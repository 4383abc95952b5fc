// Stand-in for the Unity engine (Unity is not rebuilt here): sphere colliders and rays, the terrain,
// sound, animation and particles (nothing is rendered or heard: each keeps the state it was given).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere in the mask that the ray enters within maxDistance; one holding the origin is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (GameObject g in Engine.objects)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				Vector3 toCentre = g.transform.position - origin;
				float along = Vector3.Dot(toCentre, d), miss = toCentre.magnitude * toCentre.magnitude - along * along;
				if (toCentre.magnitude <= c.radius || along < 0 || miss > c.radius * c.radius) continue;
				float enter = along - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (enter <= best) { best = enter; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class Terrain : Component
	{
		/// <summary>The ground's height at (x, z) from the terrain's origin, as the host shapes it.</summary>
		public Func<float, float, float> height = (x, z) => 0;

		public static Terrain activeTerrain
		{
			get
			{
				foreach (GameObject g in Engine.objects) if (g.activeInHierarchy && g.GetComponent<Terrain>() != null) return g.GetComponent<Terrain>();
				return null;
			}
		}

		public float SampleHeight(Vector3 position) { return height(position.x - transform.position.x, position.z - transform.position.z); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public int plays;
		public void Play() { isPlaying = true; plays++; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { plays++; }
		public override string ToString() { return "AudioSource " + (enabled ? "" : "disabled, ") + (isPlaying ? "playing" : "stopped") + ", " + plays + " plays"; }
	}

	public class Animation : Component
	{
		public string clip;
		public void Play(string animation) { clip = animation; }
		public override string ToString() { return "Animation " + clip; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public override string ToString() { return "ParticleSystem " + emissionRate; }
	}
}
