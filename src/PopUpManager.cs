using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popups of a scene, on the object "PopupManager": the message popup, whose heading and message the caller
/// fills, and the quit popup that the back key opens.
/// </summary>
public class PopUpManager : MonoBehaviour {
	public GameObject popUp;
	public GameObject quitPopUp;
	public Text popUpHeadingText;
	public Text popUpMessageText;
	
	public void DisplayPopUp()
	{
		popUp.SetActive(true);
	}
	
	public void displayApplicationQuitPopup()
	{
		quitPopUp.SetActive(true);
	}
	
	#region Button Actions
	// OK of the message popup and No of the quit popup.
	public void CloseClicked()
	{
		popUp.SetActive(false);
		quitPopUp.SetActive(false);
	}
	
	// Yes of the quit popup.
	public void QuitClicked()
	{
		Application.Quit();
	}
	#endregion
}
