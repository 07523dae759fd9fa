using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name on the AudioSource beside it.
/// </summary>
public class Audio : MonoBehaviour
{
	public static Audio instance;

	public AudioClip[] Sounds;
	AudioSource source;

	void Awake()
	{
		instance = this;
		source = GetComponent<AudioSource>();
	}

	public void playSound(string name, float volume)
	{
		for (int i = 0; i < Sounds.Length; i++)
		{
			if (Sounds[i].name == name)
				source.PlayOneShot(Sounds[i], volume);
		}
	}
}
