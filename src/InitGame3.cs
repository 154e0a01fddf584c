/*
 * Runs a size-based balloon game. Each wave spawns three balloons of random prefabs and gives each
 * a different size from 0 to 2, with clips chosen by that size. S1 is the only target: popping it
 * scores and speeds up the other two, while popping S2 or S3 is a miss. Each wave ends when all
 * three balloons are destroyed. After cBallCount waves, stars are saved to PlayerPrefs and the
 * between panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitGame3 : MonoBehaviour {
	public GameObject[] ballon;
	public GameObject[] oblaka;
	public GameObject[] oblaka2;
	public Image img;
	public AudioSource AS;
	public AudioClip[] molodez;
	public AudioClip[] LopniSharik;
	public AudioClip[] EtoBil;
	public float cBallCount = 30f;
	private int BallOk;
	private int BallFalse;

	GameObject S1;
	GameObject S2;
	GameObject S3;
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
			S1 = Instantiate (ballon [Random.Range (0, ballon.Length)]);
			// The size indexes LopniSharik and EtoBil, so both arrays need at least three entries.
			// Sizes are rerolled until all three in a wave differ, but prefabs may repeat.
			var size = Random.Range (0, 3);

			// Every ballon prefab must carry a MoveBalloonUp3d_3 component, because its clips and
			// size are set directly here.
			MoveBalloonUp3d_3 S1M=S1.GetComponent<MoveBalloonUp3d_3> ();
			S1M.LopniSharik = LopniSharik [size];
			S1M.EtoBil = EtoBil [size];
			S1M.InitBalloon (size);

			S2 = Instantiate (ballon [Random.Range (0, ballon.Length)]);
			var size2 = Random.Range (0, 3);
			while (size == size2) {
				size2 = Random.Range (0, 3);
			}
			MoveBalloonUp3d_3 S2M=S2.GetComponent<MoveBalloonUp3d_3> ();
			S2M.LopniSharik = LopniSharik [size2];
			S2M.EtoBil = EtoBil [size2];
			S2M.InitBalloon (size2);

			S3 = Instantiate (ballon [Random.Range (0, ballon.Length)]);
			var size3 = Random.Range (0, 3);
			while (size == size3|size2==size3) {
				size3 = Random.Range (0, 3);
			}
			MoveBalloonUp3d_3 S3M=S3.GetComponent<MoveBalloonUp3d_3> ();
			S3M.LopniSharik = LopniSharik [size3];
			S3M.EtoBil = EtoBil [size3];
			S3M.InitBalloon (size3);

			S1.SendMessage ("PlayStart");
			while (S1|| S2|| S3) {
				yield return new WaitForSeconds (0.5f);
			}	
		}

		int star = 0;

		// Only one right hit is possible per wave. With cBallCount 30, three or two stars need all
		// 30 hits, and one star needs more than 27 hits and fewer than 5 misses.
		if (BallFalse == 0 & BallOk == cBallCount) {
			star = 3;
		} else if (BallFalse < 3 & BallOk == cBallCount) {
			star = 2;
		} else if (BallFalse <5 & BallOk > cBallCount-3) {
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

	private void SharikTouch()
	{
		if (!molod) {
			// This compares object references rather than names, because repeated prefabs give
			// clones the same name.
			if (S1 && hit.collider.gameObject == S1) {
				molod = true;
				BallOk += 1;
				hit.collider.gameObject.SendMessage ("boom");
				if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
					Handheld.Vibrate ();
				}
				AS.clip = molodez [Random.Range (0, molodez.Length)];
				AS.Play ();
				if (S2) {
					S2.SendMessage ("SetSpeedMax");
				}
				if (S3) {
					S3.SendMessage ("SetSpeedMax");
				}
				// A later tap on S1 falls past this block, matches neither S2 nor S3, and scores
				// nothing.
				return;
			}

		}
		if (S2&&hit.collider.gameObject == S2) {
			BallFalse += 1;
			hit.collider.gameObject.SendMessage("PlayError");
			hit.collider.gameObject.SendMessage("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}
		}
		if (S3 && hit.collider.gameObject == S3) {
			BallFalse += 1;
			hit.collider.gameObject.SendMessage("PlayError");
			hit.collider.gameObject.SendMessage("boom");
			if (PlayerPrefs.GetInt ("Vibro", 1) == 1) {
				Handheld.Vibrate ();
			}

		}


	}




}
