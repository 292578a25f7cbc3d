// Stand-in for Unity's sound, animation, particles and text (UnityEngine, UnityEngine.UI): each
// prints one line of what a player would hear or see, or holds the text it would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public void Play() => Say("play", clip);

		public void Stop() => Say("stop", clip);

		public void PlayOneShot(AudioClip clip) => Say("oneshot", clip);

		void Say(string what, AudioClip clip) => Console.WriteLine("[audio] " + gameObject.name + " " + what + " " + clip?.name);
	}

	public class Animator : Component {
		static Dictionary<int, string> names = new Dictionary<int, string>();

		public static int StringToHash(string name) {
			var hash = name.Aggregate(17, (h, c) => h * 31 + c) | 1;
			names[hash] = name;
			return hash;
		}

		public void SetBool(string name, bool value) => Console.WriteLine("[anim] " + gameObject.name + " " + name + " " + value);

		public void SetTrigger(int id) => Console.WriteLine("[anim] " + gameObject.name + " trigger " + names.GetValueOrDefault(id, id.ToString()));
	}

	public class Animation : Component {
	}

	public class ParticleSystem : Component {
	}

	public class TextMesh : Component {
		public string text = "";
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
