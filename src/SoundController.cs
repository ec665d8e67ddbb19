using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource, which also holds the music. Lives on across
/// scene loads: the menu sets mute, the run plays.
/// </summary>
public class SoundController : MonoBehaviour {
	public static SoundController Instance;
	public bool mute;
	public AudioClip click, pause, crystal, deathEvent;
	AudioSource source;

	void Awake () {
		Instance = this;
		source = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	// The music speeds up with the run.
	void Update () {
		source.mute = mute;
		source.pitch = GameRules.GetSoundSpeed();
	}

	public void PlayClick(){
		Play(click);
	}
	public void PlayPause(){
		Play(pause);
	}
	public void PlayCrystal(){
		Play(crystal);
	}
	public void PlayDeathEventSound(){
		Play(deathEvent);
	}

	void Play(AudioClip clip){
		if (!mute)
			source.PlayOneShot(clip);
	}
}
