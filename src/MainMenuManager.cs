/*
 * Handles the main menu buttons and the Escape key. Sound, popups, cross-promotion and store links
 * are passed to persistent objects found by name. Play hides the cross-promotion icon and loads
 * scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuManager : MonoBehaviour {

	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape, which Unity also raises for the Android back button, opens the quit popup.
		if(Input.GetKeyDown(KeyCode.Escape)){
			GameObject.Find("PopupManager").GetComponent<PopUpManager> ().displayApplicationQuitPopup ();
		}
	}
	
	#region Action Funtions
	
	public void PlayClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
		Application.LoadLevel(1);
	}
	
	public void MoreGamesClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsCalling>().showMoreApps();
	}
	
	public void RateUsClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsCalling>().showRateUs();	
	}
	
	#endregion
	
	
}
