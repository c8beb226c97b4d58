// Stand-in for Unity's built-in components (not the engine): they keep what they are given; the agent walks straight.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public static Camera main { get {
			foreach (GameObject g in GameObject.FindGameObjectsWithTag ("MainCamera")) {
				Camera c = g.GetComponent<Camera> ();
				if (c && c.enabled) {
					return c;
				}
			}
			return null;
		} }
	}

	public class AudioListener : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public bool isPlaying;

		/// <summary>
		/// Only logs the clip's name; Unity plays the sound.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { Host.log.Add (clip.name); }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour {
		public string trigger;
		public Dictionary<string, float> floats;

		public void SetTrigger (string name) {
			trigger = name;
			Host.log.Add (gameObject.name + " " + name);
		}

		public void SetFloat (string name, float value) { (floats ??= new Dictionary<string, float> ())[name] = value; }
	}

	public class Renderer : Behaviour { }

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class CharacterController : Collider { }

	public class Rigidbody : Component {
		public bool freezeRotation;
		public float mass = 1;
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination;
		public Vector3 velocity;
		bool stopped;

		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }

		/// <summary>
		/// Heads straight for destination with no path finding, unlike Unity's agent.
		/// </summary>
		void Update () {
			Vector3 way = destination - transform.position;
			velocity = stopped ? Vector3.zero : way.normalized * Math.Min (speed, way.magnitude / Time.deltaTime);
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}
}
