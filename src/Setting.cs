/*
 * Toggles the saved "Vibro" preference, which defaults to on, keeps Ok active while it is on, and
 * opens an Android store listing.
 */
using UnityEngine;

public class Setting : MonoBehaviour 
{
	public GameObject Ok;
	
	void Start () 
	{
		// Start only activates Ok; when the preference is off, Ok keeps its scene state.
		if(PlayerPrefs.GetInt("Vibro",1)==1)
			Ok.SetActive(true);
	}
	
	void Update () 
	{
	
	}
	
	public void VibroOnOff()
	{
		if(PlayerPrefs.GetInt("Vibro",1)==1){
			Ok.SetActive(false);
			PlayerPrefs.SetInt("Vibro",0);
			PlayerPrefs.Save();
		}else{
			Ok.SetActive(true);
			PlayerPrefs.SetInt("Vibro",1);
			PlayerPrefs.Save();
		}
	}
	
	public void Raiting()
	{
		Application.OpenURL("market://details?id=com.NorraNor.BalloonsFREE");
	}
}
