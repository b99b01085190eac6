using UnityEngine;

namespace BE
{
	/// <summary>
	/// Plays the clips of its list on its AudioSource.
	/// </summary>
	public class BEAudioManager : MonoBehaviour
	{
		public static BEAudioManager instance;
		public AudioClip[] audioClip;

		void Awake()
		{
			instance = this;
		}

		public static void SoundPlay(int index)
		{
			instance.GetComponent<AudioSource>().PlayOneShot(instance.audioClip[index]);
		}
	}
}
