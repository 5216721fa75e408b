/*
 * Seeds saved mission progress on first launch and keeps one instance of its object across scene
 * loads. Awake keeps the first instance and destroys later copies, and OnDestroy frees the static
 * slot only for that owner. Start writes default lock, time and stop values for twelve missions
 * once, guarded by a marker key.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {
	static GlobalGameObject instance = null;
	void Awake () {
		
		if (instance) {
			DestroyImmediate(gameObject);
		}
		else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	
	void Start () {
		// Only the presence of settingsDone999 is checked, not its value. Deleting the key makes
		// the next start reseed every mission and lock missions 2 to 12 again.
		if(PlayerPrefs.HasKey("settingsDone999"))
		{
			
		}
		else
		{
			
			PlayerPrefs.SetInt("settingsDone999",2000);
			// 1 means unlocked, as LevelSelectManager reads it, so only mission 1 starts open.
			PlayerPrefs.SetInt("Mission1Locked", 1);
			PlayerPrefs.SetInt("Mission2Locked", 0);
			PlayerPrefs.SetInt("Mission3Locked", 0);
			PlayerPrefs.SetInt("Mission4Locked", 0);
			PlayerPrefs.SetInt("Mission5Locked", 0);
			PlayerPrefs.SetInt("Mission6Locked", 0);
			PlayerPrefs.SetInt("Mission7Locked", 0);
			PlayerPrefs.SetInt("Mission8Locked", 0);
			PlayerPrefs.SetInt("Mission9Locked", 0);
			PlayerPrefs.SetInt("Mission10Locked", 0);
			PlayerPrefs.SetInt("Mission11Locked", 0);
			PlayerPrefs.SetInt("Mission12Locked", 0);
			
			PlayerPrefs.SetInt("Mission1Time", 120);
			PlayerPrefs.SetInt("Mission2Time", 150);
			PlayerPrefs.SetInt("Mission3Time", 175);
			PlayerPrefs.SetInt("Mission4Time", 190);
			PlayerPrefs.SetInt("Mission5Time", 210);
			PlayerPrefs.SetInt("Mission6Time", 220);
			PlayerPrefs.SetInt("Mission7Time", 240);
			PlayerPrefs.SetInt("Mission8Time", 250);
			PlayerPrefs.SetInt("Mission9Time", 210);
			PlayerPrefs.SetInt("Mission10Time", 200);
			PlayerPrefs.SetInt("Mission11Time", 190);
			PlayerPrefs.SetInt("Mission12Time", 180);
			
			PlayerPrefs.SetInt("Mission1Stops", 1);
			PlayerPrefs.SetInt("Mission2Stops", 2);
			PlayerPrefs.SetInt("Mission3Stops", 3);
			PlayerPrefs.SetInt("Mission4Stops", 2);
			PlayerPrefs.SetInt("Mission5Stops", 4);
			PlayerPrefs.SetInt("Mission6Stops", 5);
			PlayerPrefs.SetInt("Mission7Stops", 6);
			PlayerPrefs.SetInt("Mission8Stops", 4);
			PlayerPrefs.SetInt("Mission9Stops", 5);
			PlayerPrefs.SetInt("Mission10Stops", 6);
			PlayerPrefs.SetInt("Mission11Stops", 7);
			PlayerPrefs.SetInt("Mission12Stops", 8);
			
			PlayerPrefs.Save ();	
		}
		DontDestroyOnLoad 	(this.gameObject);
	}
	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}
	
	
}
