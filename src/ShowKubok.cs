/*
 * Shows a result panel from the integer saved under SaveVar. ShowPanel sets the sprite, a spoken
 * clip, how many of S1 to S3 are active and which particle systems play. Start stops all three
 * particle systems, so only ShowPanel starts them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowKubok : MonoBehaviour 
{
	public Sprite NoneKubok,SilverKubok,BronzKubok,GoldKubok; 
	public string SaveVar;
	public Image KubokImage;
	public AudioClip Neploho,Horosho,Otlichno;
	public AudioSource AS;
	public GameObject S1,S2,S3;
	public ParticleSystem PS1,PS2,PS3;
	
	// Use this for initialization
	void Start () 
	{
		PS1.Stop();
		PS2.Stop();
		PS3.Stop();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowPanel()
	{		
		// Values outside 0 to 3 match no branch and leave the panel unchanged.
		int i = PlayerPrefs.GetInt(SaveVar,0);
		
		// 0 - none, 1 - bronze, 2 - silver, 3 - gold
		
		if(i==3){
			KubokImage.sprite = GoldKubok;
			
			AS.clip = Otlichno;
			AS.Play();
			S1.SetActive(true);
			S2.SetActive(true);
			S3.SetActive(true);
			
			PS1.Play();
			PS2.Play();
			PS3.Play();
		}
		
		if(i==2){
			KubokImage.sprite = SilverKubok;
			
			AS.clip = Horosho;
			AS.Play();
			S1.SetActive(true);
			S2.SetActive(true);
			S3.SetActive(false);
			
			PS1.Play();
			PS3.Play();
		}
		
		if(i==1){
			KubokImage.sprite = BronzKubok;
			
			AS.clip = Neploho;
			AS.Play();
			S1.SetActive(true);
			S2.SetActive(false);
			S3.SetActive(false);
			
			PS2.Play();
		}
		
		// With no award, no sound plays and all three S objects are hidden.
		if(i==0){
			KubokImage.sprite = NoneKubok;
			
			S1.SetActive(false);
			S2.SetActive(false);
			S3.SetActive(false);
		}
	}
}
