/*
 * Shows which of the twelve missions are open and starts the chosen one. Start reads the
 * MissionNLocked flags and writes UNLOCKED or LOCKED into the matching status Text. NextClicked
 * blocks a locked mission with a popup; otherwise it saves the number as LevelSelected and loads
 * scene 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelectManager : MonoBehaviour {

	public GameObject [] statuses;
	// Use this for initialization
	void Start () {
		// i runs from 1 to 12 and maps to statuses[i-1], so statuses needs twelve entries, each
		// with a Text. Only a saved 1 counts as unlocked.
		for(int i=1;i<=12;i++)
		{
			if(PlayerPrefs.GetInt("Mission"+i+"Locked") == 1) {
			statuses[i-1].GetComponent<Text>().text ="UNLOCKED";
			}
			else {
				statuses[i-1].GetComponent<Text>().text ="LOCKED";
			}	
		}		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region Action Funtions
	
	public void BackClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// Shows the cross-promotion icon before returning to the main menu; PlayClicked in
		// MainMenuManager hides it again.
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
		Application.LoadLevel(0);
	}
	public void NextClicked(int num)
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// The default of 0 treats a missing key as locked. For example, num 5 with Mission5Locked
		// unset shows the Sorry popup.
		if(PlayerPrefs.GetInt("Mission"+num+"Locked",0) == 0) {
			GameObject.Find("PopupManager").GetComponent<PopUpManager> ().DisplayPopUp ();
			GameObject.Find("PopupManager").GetComponent<PopUpManager> ().popUpHeadingText.text = "Sorry";
			GameObject.Find("PopupManager").GetComponent<PopUpManager> ().popUpMessageText.text = "Please unlock this level first by playing the previous levels";
		}
		else {
			// The chosen mission is passed to scene 2 only through this saved key.
			PlayerPrefs.SetInt ("LevelSelected", num);
			PlayerPrefs.Save ();
			Application.LoadLevel(2);
		}	
	}
	
	public void GameClicked(int number)
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager> ().playSound ();
		string url = string.Empty;
		if(number==1)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.helicopter.flight.simulator";
		}
		else if(number==2)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.deer.hunting.simulator";
		}
		else if(number==3)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.base.sniper.shooter";
		}
		else if(number ==4)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.extreme.car.driving";
		}
		else if(number==5)
		{
			url ="https://play.google.com/store/apps/details?id=com.example.fairytale.hidden.objects";
		}
		else if(number ==6)
		{
			url = "https://play.google.com/store/apps/details?id=com.example.police.car.drive";
		}
		else if(number ==7)
		{
			url ="https://play.google.com/store/apps/details?id=com.example.horse.simulator";
		}
		
		Application.OpenURL (url);
	}
	#endregion
}
