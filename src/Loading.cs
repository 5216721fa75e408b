/*
 * Checks every frame until scene 4 has fully streamed, then resets Time.timeScale to 1 and loads
 * that scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	

	void Update () 
	{
		if (Application.GetStreamProgressForLevel(4) == 1f)
		{
			Time.timeScale = 1;
			Application.LoadLevel(4);	
		}
	}
}
