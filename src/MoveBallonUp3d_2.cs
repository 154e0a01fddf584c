/*
 * Drives one balloon. InitBalloon picks a random entry mode: rising from the bottom, flying in
 * from the left or right, or growing in place. Update runs that entry until it finishes and then
 * makes the balloon rise, pulled toward the centre near the sides and faster low down. boom picks
 * one of three pop effects, with inflate and deflate animated in Update. The balloon is then moved
 * out of view and destroyed four seconds later. The other public methods are message targets that
 * play cue clips or raise the speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveBallonUp3d_2 : MonoBehaviour
{
	

	public GameObject Balloon;
	public AudioClip BalloonDown;
	public AudioClip BalloonBoom;
	public Material SparkMaterial;
	public AudioClip LopniSharik;
	public AudioClip EtoBil;
	public AudioClip Lopai;

	/// <summary>
	/// Entry mode from 0 to 3. It drops to 0 once the entry movement ends.
	/// </summary>
	private int rnd;
	private Vector3 vel;
	private float timelife;
	private bool OnBoom;
	public float speed = 1;
	/// <summary>
	/// Pop animation state: -1 means none, 1 means inflating and 2 means deflating. The value 0 is
	/// handled entirely inside boom.
	/// </summary>
	int boomrnd=-1;

	public IEnumerator BallInit()
	{
		// Parks the balloon at y -99 for three seconds, then restarts it through InitBalloon.
		Vector3 pos = new Vector3();
		pos.x = Random.Range(-12.5f, 12.4f);
		pos.y = -99;
		pos.z = 0;
		Balloon.transform.position = pos;
		yield return new WaitForSeconds(3f);
		InitBalloon();
	}

	void InitBalloon() {
		OnBoom = false;
		boomrnd = -1;
		timelife = 0;

		Vector3 pos = new Vector3();
		//обычное
		pos.x = Random.Range(-12.5f, 12.4f);
		pos.y = -36;
		pos.z = 0;

		// Speed falls between 0.019 and 0.08, so the normal rise of speed × 50 is about 0.95 to 4
		// units per second.
		speed = Random.Range(19f, 80f) / 1000;
		Balloon.transform.position = pos;
		GetComponent<Rigidbody>().velocity = Vector3.up * speed * 50; 

		// Mode 0 keeps the bottom start set above. Modes 1 to 3 overwrite the position.
		rnd = Random.Range(0, 4);
		vel = new Vector3(35f, 35f, 35f);
		transform.localScale = vel;

		if (rnd == 1) {
			//летим направо
			pos.x = -24f;
			pos.y = Random.Range(-16.5f, -8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.right;
		}
		if (rnd == 2) {
			//летим налево
			pos.x = 24f;
			pos.y = Random.Range(-16.5f, -8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.left;
		}
		if (rnd == 3) {
			//увеличивается
			pos.x = Random.Range(-12.5f, 12.4f);
			pos.y = Random.Range(-16.5f, -8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.one;
			transform.localScale = vel;
		}
	}

	private void Start()
	{
		InitBalloon();

		DetonatorSparks detonatorSparks = gameObject.GetComponent<DetonatorSparks>();
		detonatorSparks.size = 4f;
		detonatorSparks.duration = 4f;
		detonatorSparks.sparksMaterial = SparkMaterial;
	}

	void Update()
	{
		if (GlobalScript.GameStop) return;
		Vector3 pos = Balloon.transform.position;
		if (rnd > 0)
		{
			if (rnd == 1 || rnd == 2)
			{
				GetComponent<Rigidbody>().velocity = vel * 25;
			}
			// Side entries switch to the normal rise once x passes -9.5 from the left or drops
			// below 10 from the right.
			if (rnd == 1 && pos.x > -9.5)
			{
				rnd = 0; }
			if (rnd == 2 && pos.x < 10)
			{
				rnd = 0; }

			if (rnd == 3)
			{
				transform.localScale = vel;
				// Scale grows by 10 per second, so going from 1 to 36 takes about 3.5 s. On G1L5
				// the integer threshold between 20 and 37 is rerolled every frame.
				vel = vel + new Vector3(10, 10, 10) * Time.deltaTime;

				if (Application.loadedLevelName == "G1L5")
				{
					if (vel.x >= Random.Range(20, 38)) rnd = 0;

				} else {
					if (vel.x >= 36) rnd = 0;
				}
				// While growing, the balloon rises at one fifth of its normal speed.
				GetComponent<Rigidbody>().velocity = Vector3.up * speed * 10;
			}
		}
		else
		{
			Vector3 toCentre = Vector3.zero;
			if (pos.x > 11)
			{ toCentre = Vector3.left; }
			if (pos.x < -10)
			{ toCentre = Vector3.right; }
			// Below y -20 the balloon rises three times faster. toCentre nudges it back toward the
			// centre when it is near an edge.
			if (pos.y < -20)
				GetComponent<Rigidbody>().velocity = Vector3.up * speed * 150 + toCentre;
			else GetComponent<Rigidbody>().velocity = Vector3.up * speed * 50 + toCentre;
		}
		if (pos.y > 36)
		{
			Destroy(gameObject);
		}

		if (boomrnd == 1)
		{
			rnd = 0;
			// Scale grows by twice its current size per second and compounds. From 35 it passes 85
			// in about 0.45 s.
			transform.localScale += transform.localScale * 2 * Time.deltaTime;
			if (transform.localScale.x > 85)
			{
				if (Application.loadedLevelName == "G1L3"|| Application.loadedLevelName == "G1L4" || Application.loadedLevelName == "G1L5")
				{
					Detonator detonator = gameObject.GetComponent<Detonator>();
					DetonatorSparks detonatorSparks = gameObject.GetComponent<DetonatorSparks>();
					detonatorSparks.size = 2f;
					detonatorSparks.duration = 2f;
					detonator.Explode();
				} else
					GetComponent<AudioSource>().Play();
				
				boomrnd = -1;
				// The balloon is moved far out of view at once, but the object is kept for four
				// more seconds.
				pos.x = 100;
				pos.y = -596;
				pos.z = 0;
				transform.position = pos;
				Destroy(gameObject, 4);
			}
		}

		if (boomrnd == 2)
		{
			rnd = 0;
			Vector3 sca = transform.localScale;
			// Width and depth shrink twice as fast as height, while the position jitters up to one
			// unit per axis each frame. The animation ends when width drops below 5.
			transform.localScale = new Vector3(sca.x - sca.x * 2 * Time.deltaTime, sca.y - sca.y * Time.deltaTime, sca.z - sca.z * 2 * Time.deltaTime);
			transform.position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			if (transform.localScale.x < 5)
			{
				boomrnd = -1;
				pos.x = 100;
				pos.y = -596;
				pos.z = 0;
				transform.position = pos;
				Destroy(gameObject, 4);
			}
		}
		timelife += Time.deltaTime;
	}

	public void boom()
	{
		// Makes boom one-shot. Only InitBalloon clears OnBoom.
		if (OnBoom) return;
		OnBoom = true;
		boomrnd = Random.Range(0, 3);
		if (boomrnd == 0)
		{
			Detonator detonator = gameObject.GetComponent<Detonator>();
			DetonatorSparks detonatorSparks = gameObject.GetComponent<DetonatorSparks>();
			detonatorSparks.size = 4f;
			detonatorSparks.duration = 4f;
			detonator.Explode();
			Vector3 p = new Vector3();
			p.x = 100;
			p.y = -596;
			p.z = 0;
			transform.position = p;
			Destroy(gameObject, 4);
		}
		// The clip is only assigned here. Update plays it when inflation finishes, except on the
		// three levels that explode instead.
		if (boomrnd == 1)
		{ GetComponent<AudioSource>().clip = BalloonBoom; }

		if (boomrnd == 2)
		{ GetComponent<AudioSource>().clip = BalloonDown;
			 GetComponent<AudioSource>().Play(); }
	}

	public void PlayStart()
	{
		GetComponent<AudioSource>().clip = LopniSharik;
		GetComponent<AudioSource>().Play();
	}

	public void PlayStart2()
	{
		GetComponent<AudioSource>().clip = Lopai;
		GetComponent<AudioSource>().Play();
	}

	public void PlayError()
	{
		// Plays on the Main Camera's AudioSource, not on the balloon's own source.
		GameObject.Find("Main Camera").GetComponent<AudioSource>().clip = EtoBil;
		GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
	}
	public void SetSpeedMax()
	{
		// Each call multiplies speed again. For example, 0.05 becomes 0.45, so the normal rise
		// goes from 2.5 to 22.5 units per second. Update rebuilds the velocity from speed every
		// frame.
		speed	*= 9;
	}
}
