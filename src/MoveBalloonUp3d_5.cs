/*
 * Moves one balloon object. InitBalloon places, scales and times the balloon; Update steers its
 * Rigidbody every frame until it passes y=36 or finishes popping; boom picks the pop style. rnd
 * holds the entry mode until the balloon is inside the play area, and boomrnd holds the running
 * pop animation, -1 when none. Voice clips are chosen from arrays by balloon size.
 */
using UnityEngine;

public class MoveBalloonUp3d_5 : MonoBehaviour 
{
	public GameObject Balloon;
	public AudioClip BalloonDown;
	public AudioClip BalloonBoom;
	public Material SparkMaterial;
	/// <summary>
	/// Indexed by size, so each array needs at least size+1 clips.
	/// </summary>
	public AudioClip[] EtoBil;
	public AudioClip[] Lopai;
	
	public int size;
	
	public float speed = 1;
	
	private int boomrnd = -1;
	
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
		
		// Base speed is 0.029 to 0.080. The starting velocity is speed*50, so 0.05 gives 2.5 units
		// per second upward.
		speed = Random.Range(29f,80f)/1000f;
		
		Balloon.transform.position = pos;
		
		GetComponent<Rigidbody>().velocity =   Vector3.up * speed * 50;
		
		// Entry mode: 0 rises from below, 1 starts at x=-24 moving right, 2 starts at x=24 moving
		// left.
		rnd = Random.Range(0,3);
		
		if(size==0)
			vel = new Vector3(15f,15f,15f);
		if(size==1)
			vel = new Vector3(25f,25f,25f);
		if(size==2)
			vel = new Vector3(35f,35f,35f);
		transform.localScale = vel;
		
		if(rnd==1){
			pos.x = -24;
			pos.y = Random.Range(-16.5f,-8.5f);
			pos.z = 0;
			Balloon.transform.position = pos;
			// vel switches from the scale vector to the unit direction that Update scales to 25
			// units per second.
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
		if(GlobalScript.GameStop)
			return;
		
		Vector3 pos = Balloon.transform.position;
		
		if(rnd>0){
		
			if(rnd==1 || rnd==2){
				GetComponent<Rigidbody>().velocity =  vel * 25f;
			}
			// Side entry ends once the balloon passes x=-9.5 or x=10, handing over to the normal
			// rise.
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
				
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed * 10;
			}
		
		}else{
			Vector3 toCentre = Vector3.zero;
			if(pos.x>11)
				toCentre = Vector3.left;
			if(pos.x<-10)
				toCentre = Vector3.right;
			
			// Below y=-20 the rise is three times faster: speed 0.05 gives 7.5 units per second
			// there, then 2.5.
			if(pos.y<-20)
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed * 150 + toCentre;
			else
				GetComponent<Rigidbody>().velocity =  Vector3.up * speed * 50 + toCentre;
		}
		
		// Unity destroys the object at the end of the frame, so the pop checks below still run
		// this frame.
		if(pos.y>36){
			Destroy(gameObject);
		}
		
		if(boomrnd==1){
			rnd = 0;
			transform.localScale+=transform.localScale*2*Time.deltaTime;
			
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
			
			// x and z shrink by 2·deltaTime of their size per frame and y by half that, while the
			// position jitters up to 1 unit per axis.
			transform.localScale = new Vector3(s.x-s.x*2*Time.deltaTime,s.y-s.y*Time.deltaTime,s.z-s.z*2*Time.deltaTime);
			
			transform.position+= new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f));
			
			// The balloon is parked at (100, -596) and destroyed after 4 s, the same exit as an
			// explosion.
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
		// OnBoom makes only the first call count until InitBalloon clears it.
		if(OnBoom)
			return;
		
		OnBoom = true;
		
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
	
	public void PlayStart2()
	{
		GetComponent<AudioSource>().clip = Lopai[size];
		GetComponent<AudioSource>().Play();
	}
	
	public void PlayError()
	{
		// Played on the Main Camera's AudioSource, which is looked up by name on each call.
		GameObject.Find("Main Camera").GetComponent<AudioSource>().clip = EtoBil[size];
		GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
	}
	
	public void SetSpeedMax()
	{
		speed*=9.0f;
	}
}
