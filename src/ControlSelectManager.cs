/*
 * Lets the player pick one of three control schemes. A child named check marks the choice, and the
 * number is saved in PlayerPrefs as controlSelected. Entering the scene resets the choice to 1 and
 * asks the persistent AdsCalling controller for an interstitial. The button handlers play a click
 * through SoundManager, then switch scenes by build index or open a store page for a numbered
 * game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class ControlSelectManager : MonoBehaviour {
	public GameObject[] controlButtons;
	void Start () {
		// Reset to 1 on every entry to the scene, whatever was saved before.
		PlayerPrefs.SetInt("controlSelected",1);
		PlayerPrefs.Save ();
		GameObject.Find("AdsInAppManager").GetComponent<AdsCalling>().showInterstitialAd();
	}	
	
	void Update () {
		
	}
	
	public void controlSelected(int number)
	{
		// number is 1-based, so 2 selects controlButtons[1]. The loop clears the check on the
		// first three buttons, so the array needs at least three entries.
		GameObject selectedControl = controlButtons[number-1];
		for(int i=0;i<3;i++)
		{
			foreach (Transform child in controlButtons[i].transform)
			{
				if(child.name =="check")
				{
					child.gameObject.SetActive(false);
				}
			}
		}
		
		foreach (Transform child in selectedControl.transform)
		{
			if(child.name =="check")
			{
				child.gameObject.SetActive(true);
			}
		}
		
		PlayerPrefs.SetInt("controlSelected",number);
		PlayerPrefs.Save ();
	}

	#region Button Actions
	public void BackClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel(1);
	}
	
	public void NextClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel(3);
	}
	
	/// <summary>
	/// Numbers 1 to 7 each pick a store link. Any other number matches no branch, and url keeps its
	/// initial value.
	/// </summary>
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
