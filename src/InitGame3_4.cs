/*
 * Plays a level of cBallCount rounds, each spawning ten balloons half a second apart into the
 * first ten of the 15 slots of S1, with the first balloon's size as the target. Taps are raycast
 * in Update and scored by size in SharikTouch. FindBalloons ends a round once no live balloon has
 * the target size, speeding up any that remain. The counts then become 0–3 stars saved in
 * PlayerPrefs, and Control shows its between panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class InitGame3_4 : MonoBehaviour {
public float cBallCount = 30f;
public GameObject[] ballon;
public GameObject[] oblaka;
public GameObject[] oblaka2;
public Image img;
public AudioSource AS;
public AudioClip[] molodez;
public AudioClip[] Lopai;
public AudioClip[] EtoBil;

private int BallOk;
private int BallFalse;
GameObject[] S1=new GameObject[15];
int S1size;
RaycastHit hit;
	
	// Use this for initialization
	void Start () {
   StartCoroutine(BallInit());
   
   for(int i=0;i<12;i++) { var o=Instantiate(oblaka[Random.Range(0,oblaka.Length)]); o.name="obloko"; }
   StartCoroutine(Zoblako());
   
}

	public IEnumerator BallInit() {
for(int str=0; str<cBallCount; str++ ) {
img.fillAmount=(cBallCount-str-1)/cBallCount;

// Only slots 0–9 are filled, so slots 10–14 stay null and FindBalloons skips them.
for(int i=0; i<10; i++) {

int rnd;
int size;
rnd=Random.Range(0,ballon.Length);
size=Random.Range(0,3);
S1[i]=Instantiate(ballon[rnd]);
MoveBalloonUp3d_4 S1M=S1[i].GetComponent<MoveBalloonUp3d_4>();
S1M.Lopai=Lopai[size];
S1M.EtoBil=EtoBil[size];
S1M.InitBalloon(size);
if(i==0) {
S1[i].SendMessage("PlayStart2");
S1size=size;
}
// Ten spawns at 0.5 s put a full round on screen within about 5 s.
yield return new WaitForSeconds(0.5f);
}

while(FindBalloons()>0) { 	yield return new WaitForSeconds(.5f); }

}

// ТУТ УДАЧА
int star=0;
// With cBallCount 30, three stars need 0 misses and 120 hits, two stars need under 3 misses and 60
// hits, and one star needs under 9 misses and over 30 hits.
if(BallFalse==0 & BallOk>=cBallCount*4) {star=3; }
else if(BallFalse<3 & BallOk>=cBallCount*2) {star=2; }
else if(BallFalse<9 & BallOk>cBallCount) {
star=1;
}
else {star=0; }

string level=Application.loadedLevelName;
if(PlayerPrefs.GetInt(level,star)<=star) {
PlayerPrefs.SetInt(level,star);
}
PlayerPrefs.SetInt(level+"p",star);
PlayerPrefs.Save();
img.fillAmount=0;
GameObject.Find("Control").SendMessage("ShowBetweenPanel");
}

public int FindBalloons() {
int res=0;
for(int i=0; i<S1.Length; i++) {
if(S1[i]) { if(S1[i].GetComponent<MoveBalloonUp3d_4>().size==S1size) {res=1; break; }}
}
// Reached once per round, when the last target-size balloon is gone. Every balloon still alive is
// then sent SetSpeedMax, and BallInit moves on to the next round.
if(res==0) {
for(int i=0; i<S1.Length; i++) {
if(S1[i]) { S1[i].SendMessage("SetSpeedMax"); }
}

}
return res;
}

	public IEnumerator Zoblako() {	
	
for(int i=0; i<oblaka2.Length; i++) {
yield return new WaitForSeconds(25f);
var o=Instantiate(oblaka2[i]); o.name="obloko2";
}
StartCoroutine(Zoblako());
}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
        		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        
        		if(Physics.Raycast(ray,out hit)) {
                    SharikTouch();
        		
        		}
		}
else if (Input.GetMouseButtonDown(0)) {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
		if(Physics.Raycast(ray,out hit)) {
		
		SharikTouch();
		
		}
} 


}


void SharikTouch() {
if(hit.collider.gameObject.GetComponent<MoveBalloonUp3d_4>().size==S1size) {
BallOk++;
hit.collider.gameObject.SendMessage("boom");
if(PlayerPrefs.GetInt("Vibro",1)==1) { Handheld.Vibrate(); }
AS.clip=molodez[Random.Range(0,molodez.Length)];
AS.Play();

} else {
BallFalse++;
hit.collider.gameObject.SendMessage("PlayError");
hit.collider.gameObject.SendMessage("boom");
if(PlayerPrefs.GetInt("Vibro",1)==1) { Handheld.Vibrate(); }
}

}

}
