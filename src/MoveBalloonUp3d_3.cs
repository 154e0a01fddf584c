/*
 * Drives one balloon. InitBalloon places it and picks its size and entry path, Update steers its
 * Rigidbody each frame, and boom starts a Detonator burst or a shrink before the object is
 * destroyed. The level scripts call InitBalloon right after Instantiate and reach the rest through
 * SendMessage: boom, the start and error voices, and SetSpeedMax.
 */
using UnityEngine;

public class MoveBalloonUp3d_3 : MonoBehaviour {
public GameObject Balloon;
public AudioClip BalloonDown;
public AudioClip BalloonBoom;
public Material SparkMaterial;

public AudioClip LopniSharik;
public AudioClip EtoBil;
public AudioClip Lopai;


public float speed=1f;
public int size;
int rnd;
Vector3 vel;
float timelife=0;
bool OnBoom=false;
int boomrnd=-1;


public void InitBalloon(int sz) {

size=sz;
OnBoom=false;
timelife=0;
boomrnd=-1;


Vector3 pos;
pos=new Vector3();

pos.x=Random.Range(-12.5f,12.4f);
pos.y=-36;
pos.z=0;
// Speed is 0.029–0.08, giving an upward velocity of about 1.45–4 units per second at the factor
// 50.
speed=Random.Range(29f,80f)/1000;

Balloon.transform.position=pos;
GetComponent<Rigidbody>().velocity=Vector3.up*speed*50;

// Random.Range(0,3) yields 0, 1 or 2. A 0 rises straight from y=-36, a 1 enters from x=-24 moving
// right, and a 2 enters from x=24 moving left.
rnd=Random.Range(0,3);

if(size==0) { vel=new Vector3(15,15,15); }
if(size==1) { vel=new Vector3(25,25,25); }
if(size==2) { vel=new Vector3(35,35,35); }

transform.localScale=vel;

if(rnd==1) {
pos.x=-24;
pos.y=Random.Range(-16.5f,-8.5f);
pos.z=0;
Balloon.transform.position=pos;
vel=Vector3.right;
}

if(rnd==2) {
pos.x=24;
pos.y=Random.Range(-16.5f,-8.5f);
pos.z=0;
Balloon.transform.position=pos;

vel=Vector3.left;

}
if(rnd==3) {
pos.x=Random.Range(-12.5f,12.4f);
pos.y=Random.Range(-16.5f,-8.5f);
pos.z=0;
Balloon.transform.position=pos;
vel=Vector3.one;
transform.localScale=vel;
}
}

void Start () {
			DetonatorSparks detonatorSparks=gameObject.GetComponent<DetonatorSparks>();
			detonatorSparks.size=4;
			detonatorSparks.duration=4;
			detonatorSparks.sparksMaterial=SparkMaterial;
}

int GetSizeScale() {
int res=0;
if(size==0) { res=15; }
if(size==1) { res=25; }
if(size==2) { res=35; }
return res;
}

// Update is called once per frame
void Update () {
if(GlobalScript.GameStop) { return; }
   
Vector3 pos;
pos=Balloon.transform.position;

if(rnd>0) {
if(rnd==1 || rnd==2) { 
GetComponent<Rigidbody>().velocity=vel*25;
}
// Side entries switch to rising mode once they are inside the x range of -9.5 to 10.
if(rnd==1 && pos.x>-9.5) { rnd=0; }
if(rnd==2 && pos.x<10) { rnd=0; }

if(rnd==3) {
transform.localScale=vel;
vel=vel+new Vector3(10,10,10)*Time.deltaTime;
if(vel.x>=GetSizeScale()) { rnd=0; }
GetComponent<Rigidbody>().velocity=Vector3.up*speed*10;
}

} else {
// In rising mode, a balloon beyond x 11 or -10 gets a 1 unit/s push back toward the middle. Below
// y=-20 it climbs three times faster, at speed*150.
Vector3 toCentre=Vector3.zero;
if(pos.x>11) { toCentre=Vector3.left; } 
if(pos.x<-10) { toCentre=Vector3.right; } 

if(pos.y<-20) { GetComponent<Rigidbody>().velocity=Vector3.up*speed*150+toCentre; }
else          { GetComponent<Rigidbody>().velocity=Vector3.up*speed*50+toCentre; }
}




if(pos.y>36) { Destroy(gameObject); }

if(boomrnd==1) {
rnd=0;
transform.localScale+=transform.localScale*2*Time.deltaTime;
if(transform.localScale.x>85) {

		Detonator detonator=gameObject.GetComponent<Detonator>();
		DetonatorSparks detonatorSparks=gameObject.GetComponent<DetonatorSparks>();
		detonatorSparks.size=2;
		detonatorSparks.duration=2;
		detonator.Explode();
					boomrnd=-1;
			pos.x=100;
			pos.y=-596;
			pos.z=0;
			transform.position=pos;
            Destroy(gameObject,4);
   
}

}

// Shrinks x and z by 2*deltaTime and y by deltaTime of themselves each frame while jittering up to
// 1 unit on each axis. Once x falls below 5, the balloon is parked and destroyed.
if(boomrnd==2) {
rnd=0;
Vector3 s=transform.localScale;
transform.localScale=new Vector3(s.x-s.x*2*Time.deltaTime,s.y-s.y*Time.deltaTime,s.z-s.z*2*Time.deltaTime);
transform.position=transform.position+new Vector3(Random.Range(-1f, 1f),Random.Range(-1f, 1f),Random.Range(-1f, 1f));
if(transform.localScale.x<5) {
			boomrnd=-1;
			pos.x=100;
			pos.y=-596;
			pos.z=0;
			transform.position=pos;
            Destroy(gameObject,4);
}
}


timelife+=Time.deltaTime;
}





public void boom() {
// Repeated boom messages to one balloon start only one pop.
if(OnBoom) { return; }
OnBoom=true;
// Remapping 1 to 0 makes the outcome an explosion two times in three and the deflating path (2)
// one time in three.
boomrnd=Random.Range(0,3);
if(boomrnd==1) { boomrnd=0; }

if(boomrnd==0) {

Detonator detonator=gameObject.GetComponent<Detonator>();
DetonatorSparks detonatorSparks=gameObject.GetComponent<DetonatorSparks>();
detonatorSparks.size=4;
detonatorSparks.duration=4;

detonator.Explode();

Vector3 pos;
pos=new Vector3();
// The balloon is moved to (100,-596), far from the y range it flies in, and destroyed 4 s later.
pos.x=100;
pos.y=-596;
pos.z=0;
transform.position=pos;
Destroy(gameObject,4);
}

if(boomrnd==1) { GetComponent<AudioSource>().clip=BalloonBoom; }
if(boomrnd==2) { GetComponent<AudioSource>().clip=BalloonDown; GetComponent<AudioSource>().Play(); }

}

public void PlayStart() {
		GetComponent<AudioSource>().clip=LopniSharik;
		GetComponent<AudioSource>().Play();
}
public void PlayStart2() {
		GetComponent<AudioSource>().clip=Lopai;
		GetComponent<AudioSource>().Play();
}

public void PlayError() {
GameObject.Find("Main Camera").GetComponent<AudioSource>().clip=EtoBil;
GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();

}

public void SetSpeedMax() {
// Each call multiplies again: 0.05 becomes 0.45, then 4.05. After one call, the upward velocity in
// rising mode goes from 2.5 to 22.5 units/s.
speed=speed*9;
}

}
