using UnityEngine;

/// <summary>
/// The swamp police's sounds: on "Audio" it plays that sound's clip on its AudioSource.
/// </summary>
public class SwampPoliceAudio : MonoBehaviour
{
	public enum AudioSwampPolice { Laugh }
	
	public AudioClip[] clips; // one per AudioSwampPolice, in order
	
	void Awake()
	{
		Messenger<AudioSwampPolice, string>.AddListener("Audio", OnAudio);
	}
	
	void OnDestroy()
	{
		Messenger<AudioSwampPolice, string>.RemoveListener("Audio", OnAudio);
	}
	
	void OnAudio(AudioSwampPolice sound, string text)
	{
		GetComponent<AudioSource>().PlayOneShot(clips[(int)sound]);
	}
}
