/*
 * Runs a two-target balloon game. Each wave spawns four balloons from four different prefabs. S1
 * must be popped first, and S4 counts only after S1 is down; popping S2 or S3 counts as a miss. A
 * 2-second follow-up coroutine announces S4 or speeds up the survivors. Each wave ends when all
 * four balloons are destroyed. After cBallCount waves, stars are computed and saved, and the
 * "Control" object is told to show its between panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitGame2_3 : MonoBehaviour {
	public GameObject[] ballon;
	public GameObject[] oblaka;
	public GameObject[] oblaka2;
	public Image img;
	public AudioSource AS;
	public AudioClip[] molodez;
	public float cBallCount = 30f;
	private int BallOk;
	private int BallFalse;

	/// <summary>
	/// One wave. S1 is the first target and S4 the second, while S2 and S3 are decoys.
	/// </summary>
	GameObject S1;
	GameObject S2;
	GameObject S3;
	GameObject S4;
	/// <summary>
	/// Set when S1 is popped in the current wave and cleared at the start of each wave. It decides
	/// whether hitting S4 scores or counts as a miss.
	/// </summary>
	bool molod;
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
			molod = false;
			img.fillAmount = (cBallCount-k-1)/(cBallCount);
			// The four indices are rerolled until all differ, so ballon needs at least four
			// entries or these loops never end. Distinct prefabs also give distinct clone names,
			// which SharikTouch relies on for matching.
			var rnd = Random.Range (0, ballon.Length);
			S1 = Instantiate (ballon [rnd]);
			var rnd2 = Random.Range (0, ballon.Length);
			while (rnd == rnd2) {
				rnd2 = Random.Range (0, ballon.Length);
			}
			S2 = Instantiate (ballon [rnd2]);

			var rnd3 = Random.Range (0, ballon.Length);
			while (rnd == rnd3|rnd2==rnd3) {
				rnd3 = Random.Range (0, ballon.Length);
			}
			S3 = Instantiate (ballon [rnd3]);
			var rnd4 = Random.Range (0, ballon.Length);
			while (rnd == rnd4|rnd2==rnd4|rnd3==rnd4) {
				rnd4 = Random.Range (0, ballon.Length);
			}
			S4 = Instantiate (ballon [rnd4]);
			S1.SendMessage ("PlayStart");
			// A destroyed Unity object tests false, so the wave lasts until all four balloons are
			// gone.
			while (S1|| S2|| S3|| S4) {
				yield return new WaitForSeconds (0.5f);
			}	
		}

		int star = 0;

		// 3 stars need every round's S1 and S4 hit with no misses: BallOk counts two hits a round.
		if (BallFalse == 0 & BallOk == cBallCount*2) {
			star = 3;
		} else if (BallFalse < 3 & BallOk == cBallCount*2) {
			star = 2;
		} else if (BallFalse <5 & BallOk > cBallCount*2-3) {
			star = 1;
		} else {
			star = 0;
		}

		string level = Application.loadedLevelName;

		if (PlayerPrefs.GetInt (level, star) <= star) {
			PlayerPrefs.SetInt (level, star);
		}

		PlayerPrefs.SetInt (level + "p", star);
		PlayerPrefs.Save ();

		img.fillAmount = 0f;
		GameObject.Find("Control").SendMessage ("ShowBetweenPanel");
	}

	public IEnumerator Zoblako()
	{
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
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			// Only objects whose name contains "balloon" are scored.
			if (Physics.Raycast(ray, out hit)&&hit.collider.gameObject.name.Contains("balloon"))
			{
				SharikTouch();
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)&&hit.collider.gameObject.name.Contains("balloon"))
				{
					SharikTouch();
				}
			}
		}
	}

	/// <summary>
	/// Started when S1 is popped. Two seconds later it plays S4's start cue if S4 is still alive;
	/// otherwise it speeds up whichever balloons remain.
	/// </summary>
	public IEnumerator PlayNext() {
		yield return new WaitForSeconds (2f);
		if (S4) {
			S4.SendMessage ("PlayStart");
		} else {
			if (S2) {
				S2.SendMessage ("SetSpeedMax");
			}
			if (S3) {
				S3.SendMessage ("SetSpeedMax");
			}
			if (S4) {
				S4.SendMessage ("SetSpeedMax");
			}
		}
	}

	private void SharikTouch()
	{
		// S1 can score only once per wave because molod blocks any later match.
		if (!molod) {
			if (S1 && hit.collider.gameObject.name == S1.name) {
				molod = true;
				BallOk += 1;
				hit.collider.gameObject.SendMessage ("boom");
				if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
					Handheld.Vibrate ();
				}
				AS.clip = molodez [Random.Range (0, molodez.Length)];
				AS.Play ();
				StartCoroutine (PlayNext ());


			}

		}
		if (S2&&hit.collider.gameObject.name == S2.name) {
			BallFalse += 1;
			hit.collider.gameObject.SendMessage("PlayError");
			hit.collider.gameObject.SendMessage("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}
		}
		if (S3 && hit.collider.gameObject.name == S3.name) {
			BallFalse += 1;
			hit.collider.gameObject.SendMessage("PlayError");
			hit.collider.gameObject.SendMessage("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}

		}
		if (S4 && hit.collider.gameObject.name == S4.name) {

			hit.collider.gameObject.SendMessage("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}
			// Hitting S4 before S1 counts as a miss. After S1, it is the second right hit, and the
			// remaining balloons are sped away.
			if (molod) {
				BallOk += 1;
				AS.clip = molodez [Random.Range (0, molodez.Length)];
				AS.Play ();
				if (S2) {
					S2.SendMessage ("SetSpeedMax");
				}
				if (S3) {
					S3.SendMessage ("SetSpeedMax");
				}
				if (S4) {
					S4.SendMessage ("SetSpeedMax");
				}
			} else { BallFalse += 1;
				hit.collider.gameObject.SendMessage("PlayError");
			}
		}
	}




}
