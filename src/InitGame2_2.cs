/*
 * Runs a balloon-popping game: a coroutine spawns waves of 15 balloons, one every two seconds, and
 * the first balloon of each wave sets the target colour. Update turns a new touch or left click
 * into a raycast, and SharikTouch scores the hit as right or wrong by comparing the hit object's
 * name with that first balloon's name. Each wave waits until all its balloons are gone before the
 * next begins. After cBallCount waves, the hit and miss counts become 0 to 3 stars, which are
 * saved to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitGame2_2 : MonoBehaviour {
	public GameObject[] ballon;
	public GameObject[] oblaka;
	public GameObject[] oblaka2;
	public Image img;
	public AudioSource AS;
	public AudioClip[] molodez;
	public float cBallCount = 30f;
	public Image i1;
	public Image i2;
	private int BallOk;
	private int BallFalse;

	/// <summary>
	/// One wave of balloons. It is refilled at the start of every wave.
	/// </summary>
	GameObject[] S1=new GameObject[15];
	private string S1Name;
	private int S1rnd;
	RaycastHit hit;
	// Use this for initialization
	void Start () {
		StartCoroutine(BallInit());
		for(int i=0;i<12;i++)
		{
			GameObject o	= Instantiate (oblaka[Random.Range(0,oblaka.Length)]);
			o.name="obloko";
		}
		StartCoroutine(Zoblako());
	}

	public IEnumerator BallInit()
	{
		for (int k = 0; k < cBallCount; k++) {
			// The bar shrinks one step per wave. With cBallCount 30, the first wave shows 29/30
			// and the last shows 0.
			img.fillAmount = (cBallCount-k-1)/(cBallCount);
			for(int ii=0;ii<S1.Length;ii++)
			{
				var rnd = Random.Range(0, ballon.Length);
				// Slots 4, 8 and 12 reuse the prefab picked for slot 0. Each wave therefore has at
				// least four clones whose name equals S1Name. Other slots match only by chance.
				if (ii == 4 || ii == 8 || ii == 12)
				{
					S1 [ii] = Instantiate (ballon [S1rnd]);
				} else {  S1 [ii] = Instantiate (ballon [rnd]);
				}

				// The first balloon fixes the target for the wave. S1rnd is set here before slot 4
				// reads it.
				if (ii == 0) {	S1 [ii].SendMessage ("PlayStart2");
					S1Name = S1 [ii].name;
					S1rnd = rnd;
					SetColor (S1Name);
				}
				yield return new WaitForSeconds (2f);
			}
			// The next round waits until all its balloons are gone. Destroyed Unity objects test
			// false here.
			while (FindBalloons()>0){

				yield return new WaitForSeconds(0.5f);
			}

		}

		int star = 0;

		// With cBallCount 30, three stars need at least 90 right hits and no misses, which is
		// three per wave on average.
		if (BallFalse == 0 & BallOk >= cBallCount*3) {
			star = 3;
		} else if (BallFalse < 3 & BallOk >= cBallCount*2) {
			star = 2;
		} else if (BallFalse <9 & BallOk > cBallCount) {
			star = 1;
		} else {
			star = 0;
		}

		string level = Application.loadedLevelName;

		// The default value is star itself, so a level with no stored score always saves.
		// Otherwise only an equal or better result replaces the stored best.
		if (PlayerPrefs.GetInt (level, star) <= star) {
			PlayerPrefs.SetInt (level, star);
		}

		// The key with "p" appended always holds the latest result, whether or not it beat the
		// best.
		PlayerPrefs.SetInt (level + "p", star);
		PlayerPrefs.Save ();

		img.fillAmount = 0f;
		GameObject.Find("Control").SendMessage ("ShowBetweenPanel");
	}
	public int FindBalloons()
	{int res = 0;
		// Returns 1 as soon as any slot still holds a live object, and 0 otherwise. It is not a
		// count.
		for(int ii=0;ii<S1.Length;ii++)
		{
			if (S1 [ii]) {
				res = 1;
				break;
			}
		}
		return res;
	}

	public void SetColor(string clr)
	{
		// Each test is a separate if, so a name containing several of these words takes the colour
		// of the last one matched. Both images always get the same colour.
		if (clr.Contains ("red")) {
			i1.color = new Color (255, 0, 0);
			i2.color = i1.color;
		}

		if (clr.Contains ("black")) {
			i1.color = new Color (0, 0, 0);
			i2.color = i1.color;
		}

		if (clr.Contains ("blue")) {
			i1.color = new Color (0, 0, 255);
			i2.color = i1.color;
		}
		if (clr.Contains ("green")) {
			i1.color = new Color (0, 255, 0);
			i2.color = i1.color;
		}
		if (clr.Contains ("white")) {
			i1.color = new Color (255, 255, 255);
			i2.color = i1.color;
		}

		if (clr.Contains ("golub")) {
			i1.color = new Color32 (0, 234, 255, 255);
			i2.color = i1.color;
		}

		if (clr.Contains ("orang")) {
			i1.color = new Color32 (255, 160, 0, 255);
			i2.color = i1.color;
		}
		if (clr.Contains ("purpl")) {
			i1.color = new Color32 (253, 0, 215, 255);
			i2.color = i1.color;
		}
		if (clr.Contains ("yellow")) {
			i1.color = new Color (255, 255, 0);
			i2.color = i1.color;
		}

	}

	public IEnumerator Zoblako()
	{
		// Spawns the oblaka2 prefabs in order, one every 25 seconds, then starts a fresh copy of
		// itself. The cycle repeats for as long as the component runs.
		for(int i=0;i<oblaka2.Length;i++)
		{
			yield return new	WaitForSeconds(25f);
			Object o	= Instantiate (oblaka2[i]);
			o.name="obloko2";
		}
		StartCoroutine(Zoblako());
	}

	// Update is called once per frame
	void Update () {
		// A touch that has just begun takes priority. The mouse is checked only when no such touch
		// occurred this frame.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast(ray, out hit))
			{
				SharikTouch();
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit))
				{
					SharikTouch();
				}
			}
		}
	}
	private void SharikTouch()
	{ if (hit.collider.gameObject.name == S1Name) {
			BallOk += 1;
			hit.collider.gameObject.SendMessage ("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}
			AS.clip = molodez [Random.Range (0, molodez.Length)];
			AS.Play ();
		}
		if (hit.collider.gameObject.name != S1Name) {
			BallFalse += 1;
			hit.collider.gameObject.SendMessage ("PlayError");
			hit.collider.gameObject.SendMessage ("boom");

			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}
		}
			
	}




}
