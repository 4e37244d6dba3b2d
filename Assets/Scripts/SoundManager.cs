using UnityEngine;

// Music and sound switches, kept in PlayerPrefs ("music", "sound"; on by default) and applied.
public class SoundManager : CustomUnitySingletonPersistent<SoundManager> {

	AudioSource music;

	public bool musicEnabled {
		get { return PlayerPrefs.GetInt("music", 1) == 1; }
		set { PlayerPrefs.SetInt("music", value ? 1 : 0); apply(); }
	}

	public bool soundEnabled {
		get { return PlayerPrefs.GetInt("sound", 1) == 1; }
		set { PlayerPrefs.SetInt("sound", value ? 1 : 0); apply(); }
	}

	protected override void CustomAwake() {
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		music.Play();
		apply();
	}

	void apply() {
		AudioListener.volume = soundEnabled ? 1f : 0f;
		music.mute = !musicEnabled;
	}
}
