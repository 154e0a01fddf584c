/*
 * Moves one balloon object. InitBalloon places, scales and times the balloon; Update steers its
 * Rigidbody each frame until it leaves the top or finishes popping; boom picks how it pops. Two
 * fields carry state between these methods: rnd is the entry mode, reset to 0 once the balloon
 * rises normally, and boomrnd is the running pop animation, -1 when none. OnBoom lets boom act
 * only once per InitBalloon.
 */
using UnityEngine;

public class MoveBalloonUp3d_4 : MonoBehaviour 
{
	public GameObject Balloon;
	public AudioClip BalloonDown;
	public AudioClip BalloonBoom;
	public Material SparkMaterial;
	public AudioClip LopniSharik;
	public AudioClip EtoBil;
	public AudioClip Lopai;
	
	public int size;
	
	public float speed = 1;
	
	/// <summary>
	/// -1 means no animation, 0 exploded at once, 1 grow then explode, 2 shrink and shake.
	/// </summary>
	private int boomrnd = -1;
	
	/// <summary>
	/// 0 rises from below, 1 enters from the left edge, 2 from the right edge.
	/// </summary>
	private int rnd;
	
	private Vector3 vel;
	
	private float timelife;
	
	private bool OnBoom;
	
	
	public void InitBalloon(int sz)
	{
		size = sz;
		
		OnBoom = false;
		timelife = 0;
		boomrnd = -1;
		
		Vector3 pos = new Vector3();
		pos.x = Random.Range(-12.5f,12.4f);
		pos.y = -36;
		pos.z = 0;
		
		// Base speed is 0.019 to 0.030. Update multiplies it by 150 below y=-20 and by 50 above,
		// so 0.025 rises at 3.75 and then 1.25 units per second.
		speed = Random.Range(19f,30f)/1000f;
		
		Balloon.transform.position = pos;
		
		GetComponent<Rigidbody>().velocity =  Vector3.up * speed;
		
		rnd = Random.Range(0,3);
		
		// Scale is 15, 25 or 35 by size; any other size keeps the previous vel as the scale.
		if(size==0)
			vel = new Vector3(15f,15f,15f);
		if(size==1)
			vel = new Vector3(25f,25f,25f);
		if(size==2)
			vel = new Vector3(35f,35f,35f);
		transform.localScale = vel;
		
		if(rnd==1){
			// Side entry starts at x=-24 at a random height. vel is then reused as the unit
			// direction that Update scales by 25.
			pos.x = -24;
			pos.y = Random.Range(-16.5f,-8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.right;
			
		}
		
		if(rnd==2){
			pos.x = 24;
			pos.y = Random.Range(-16.5f,-8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.left;
		}
		
		if(rnd==3){
			pos.x = Random.Range(-12.5f,12.4f);
			pos.y = Random.Range(-16.5f,-8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			vel = Vector3.one;
			transform.localScale = vel;
		}
		
	}
	
	void Start () 
	{
		DetonatorSparks detonatorSparks = gameObject.GetComponent< DetonatorSparks >();
		detonatorSparks.size = 4.0f;
		detonatorSparks.duration = 4.0f;
		detonatorSparks.sparksMaterial = SparkMaterial;
	}
	
	int GetSizeScale()
	{
		int i = 0;
		if(size==0)
			i = 15;
		
		if(size==1)
			i = 25;
		
		if(size==2)
			i = 35;
		
		return i;
	}
	
	void Update () 
	{
		// While paused, Update changes nothing, so the Rigidbody keeps its last velocity.
		if(GlobalScript.GameStop)
			return;
		
		Vector3 pos = Balloon.transform.position;
		
		if(rnd>0){
		
			if(rnd==1 || rnd==2){
				GetComponent<Rigidbody>().velocity =  vel * 25f;
			}
			if(rnd==1 && pos.x>-9.5){
				rnd = 0;
			}
			
			if(rnd==2 && pos.x<10){
				rnd = 0;
			}
			
			if(rnd==3){
				transform.localScale = vel;
				vel+= new Vector3(10f,10f,10f)*Time.deltaTime;				
				if(vel.x>=GetSizeScale()){
					rnd = 0;
				}
				
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed;
			}
		
		}else{
			// Balloons beyond x>11 or x<-10 get a unit sideways push back toward the centre.
			Vector3 toCentre = Vector3.zero;
			if(pos.x>11)
				toCentre = Vector3.left;
			if(pos.x<-10)
				toCentre = Vector3.right;
			
			if(pos.y<-20)
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed * 150 + toCentre;
			else
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed * 50 + toCentre;
		}
		
		if(pos.y>36){
			Destroy(gameObject);
		}
		
		// Scale grows by a factor of 1 + 2·deltaTime per frame, about e² per second, so 35 passes
		// 85 in roughly 0.44 s.
		if(boomrnd==1){
			rnd = 0;
			transform.localScale+=transform.localScale*2*Time.deltaTime;
			
			// Setting boomrnd to -1 stops the explosion from repeating. The object is parked at
			// (100, -596) and destroyed 4 s later so the Detonator on it can finish.
			if(transform.localScale.x>85){
				Detonator detonator = gameObject.GetComponent< Detonator >();
				DetonatorSparks detonatorSparks = gameObject.GetComponent< DetonatorSparks >();
				detonatorSparks.size = 2.0f;
				detonatorSparks.duration = 2.0f;
				detonator.Explode();
				boomrnd = -1;
				pos.x = 100;
				pos.y = -596;
				pos.z = 0;
				transform.position = pos;
				Destroy(gameObject,4.0f);
			}
		}
		
		if(boomrnd==2){
			rnd = 0;
			
			Vector3 s = transform.localScale;
			
			transform.localScale = new Vector3(s.x-s.x*2*Time.deltaTime,s.y-s.y*Time.deltaTime,s.z-s.z*2*Time.deltaTime);
			
			transform.position+= new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f));
			
			if(transform.localScale.x<5){
				boomrnd = -1;
				pos.x = 100;
				pos.y = -596;
				pos.z = 0;
				transform.position = pos;
				Destroy(gameObject,4.0f);
			}
		}
		
		timelife+=Time.deltaTime;
	}
	
	public void boom()
	{
		if(OnBoom)
			return;
		
		OnBoom = true;
		
		// 1 is folded into 0, so of 0, 1 and 2, about two pops in three explode at once and the
		// rest shrink in Update.
		boomrnd = Random.Range(0,3);
		if(boomrnd==1)
			boomrnd=0;
		
		if(boomrnd==0){
			Detonator detonator = gameObject.GetComponent< Detonator >();
			DetonatorSparks detonatorSparks = gameObject.GetComponent< DetonatorSparks >();
			detonatorSparks.size = 4.0f;
			detonatorSparks.duration = 4.0f;
			detonator.Explode();
			Vector3 pos = new Vector3();
			pos.x = 100;
			pos.y = -596;
			pos.z = 0;
			transform.position = pos;
			Destroy(gameObject,4.0f);
		}
		if(boomrnd==1){
			GetComponent<AudioSource>().clip = BalloonBoom;
		}
		
		if(boomrnd==2){
			GetComponent<AudioSource>().clip = BalloonDown;
			GetComponent<AudioSource>().Play();
		}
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
		GameObject.Find("Main Camera").GetComponent<AudioSource>().clip = EtoBil;
		GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Compounds on each call (0.025, 0.225, 2.025); Update reads speed every frame.
	/// </summary>
	public void SetSpeedMax()
	{
		speed*=9.0f;
	}
}
