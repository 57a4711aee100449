// Stand-in for the Unity engine: particles and animation that only keep time, silent sound, file-only WWW, a webcam without pictures.
using System.IO;

namespace UnityEngine {
	public sealed class ParticleSystem : Component {
		public float duration = 1;
		public bool enableEmission = true;
		bool m_playing;
		float m_start;

		public bool isPlaying => m_playing && Time.time - m_start < duration;
		public void Play() { if (!isPlaying) m_start = Time.time; m_playing = true; }
		public void Stop() => m_playing = false;
		/// <summary>
		/// Does nothing: no particles are made and isPlaying is left as it was, while Unity emits
		/// the given count at once.
		/// </summary>
		public void Emit(int count) {}
	}

	public sealed class Animation : Behaviour {
		public float length = 1;
		float m_start = float.NegativeInfinity;

		public bool isPlaying => Time.time - m_start < length;
		/// <summary>
		/// Ignores the name and always returns true, restarting a timer of length seconds; Unity
		/// returns false when the animation is missing.
		/// </summary>
		public bool Play(string animation) { m_start = Time.time; return true; }
	}

	public sealed class AudioClip : Object {
		public AudioClip(string name) { m_name = name; }
	}

	public sealed class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {}
		public void Stop() {}
	}

	// Reads file:// URLs at once; there is no network.
	public sealed class WWW {
		public readonly string error;
		public readonly Texture2D texture;

		public WWW(string url) {
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path is null) error = "no network in the stand-in";
			else if (!File.Exists(path)) error = "Couldn't open file " + path;
			else {
				texture = new Texture2D(2, 2);
				if (!texture.LoadImage(File.ReadAllBytes(path))) texture = null;
				else texture.m_name = Path.GetFileNameWithoutExtension(path);
			}
		}
	}

	public struct WebCamDevice {
		public string name { get; }
		public WebCamDevice(string name) { this.name = name; }
	}

	public sealed class WebCamTexture : Texture {
		public static WebCamDevice[] devices = { new WebCamDevice("Back Camera"), new WebCamDevice("Front Camera") };
		public string deviceName;
		public bool isPlaying { get; private set; }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) {
			this.deviceName = deviceName; m_width = requestedWidth; m_height = requestedHeight;
		}
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}
}
