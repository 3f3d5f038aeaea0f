// Stand-in for Unity's AudioClip and AudioSource: no sound is made; Play writes "play <clip>" to UnityHost.Output.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// Reads the length from a WAV file's header (fmt and data chunks).
		internal static AudioClip FromWav(byte[] wav)
		{
			int byteRate = 0, dataSize = 0;
			for (int i = 12; i + 8 <= wav.Length; ) {
				string id = System.Text.Encoding.ASCII.GetString(wav, i, 4);
				int size = BitConverter.ToInt32(wav, i + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(wav, i + 16);
				else if (id == "data")
					dataSize = Math.Min(size, wav.Length - i - 8);
				i += 8 + size + (size & 1);
			}
			return new AudioClip { length = byteRate > 0 ? (float)dataSize / byteRate : 0 };
		}
	}

	public class AudioSource : Behaviour
	{
		float playEnd = -1, oneShotEnd = -1;

		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;

		// True after Play until the clip's length has passed in game time (for ever when looping), or Stop;
		// also while a one-shot plays.
		public bool isPlaying { get { return playEnd >= 0 && (loop || Time.time < playEnd) || Time.time < oneShotEnd; } }

		public void Play()
		{
			if (CanPlay(clip))
				playEnd = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (CanPlay(clip))
				oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
		}

		public void Stop() { playEnd = oneShotEnd = -1; }

		bool CanPlay(AudioClip clip)
		{
			if (!isActiveAndEnabled) {
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			if (!clip)
				return false;
			UnityHost.Output("play " + clip.name);
			return true;
		}
	}
}
