using UnityEngine;

/// <summary>
/// Persistent singleton on the object "SoundManager" that plays the button click sound of its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {
	static SoundManager instance = null;
	void Awake () {
		if (instance) {
			DestroyImmediate(gameObject);
		}
		else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	
	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}
	
	public void playSound()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
