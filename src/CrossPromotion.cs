using UnityEngine;

/// <summary>
/// Persistent singleton on the object "CrossPromotion" that holds the cross-promotion icon. MainMenuManager hides
/// the icon before the level list and LevelSelectManager shows it again.
/// </summary>
public class CrossPromotion : MonoBehaviour {
	public GameObject cpIcon;
	static CrossPromotion instance = null;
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
	
	public void hideCPIcon()
	{
		cpIcon.SetActive(false);
	}
	
	public void showCPIcon()
	{
		cpIcon.SetActive(true);
	}
}
