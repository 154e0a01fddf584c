/*
 * Shows this object only while the integer saved under SaveVar is at least Star. Start can only
 * hide it; ShowStar hides it or shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarShow : MonoBehaviour 
{
	public int Star;
	
	public string SaveVar = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		int i = PlayerPrefs.GetInt(SaveVar,0);
		
		if(i<Star){
			gameObject.SetActive(false);
			
		}
	}
	
	void Update () {
	
	}
	
	public void ShowStar()
	{
		
		int i = PlayerPrefs.GetInt(SaveVar,0);
		
		if(i<Star){
			gameObject.SetActive(false);
			
		}else{
			gameObject.SetActive(true);
			
		}
	}
}
