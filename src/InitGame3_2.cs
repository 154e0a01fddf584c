/*
 * Plays a balloon level of cBallCount rounds. In each round BallInit fills the 15 slots of S1 with
 * balloons two seconds apart, and the first balloon's size becomes the target. Update raycasts
 * each tap, SharikTouch counts it as a hit or a miss, and a round ends once every slot is empty.
 * After the last round the counts become 0–3 stars saved in PlayerPrefs, and Control is told to
 * show its between panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class InitGame3_2 : MonoBehaviour {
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
	
void Start () {
   StartCoroutine(BallInit());
   
   for(int i=0;i<12;i++) { var o=Instantiate(oblaka[Random.Range(0,oblaka.Length)]); o.name="obloko"; }
   StartCoroutine(Zoblako());
   
   
}

public IEnumerator BallInit() {
for(int str=0; str<cBallCount; str++ ) {
// The progress bar counts down: with 30 rounds it shows 29/30 during the first round and 0 during
// the last.
img.fillAmount=(cBallCount-str-1)/cBallCount;

for(int i=0; i<S1.Length; i++) {

int rnd;
int size;
rnd=Random.Range(0,ballon.Length);
size=Random.Range(0,3);
S1[i]=Instantiate(ballon[rnd]);
MoveBalloonUp3d_3 S1M=S1[i].GetComponent<MoveBalloonUp3d_3>();
S1M.Lopai=Lopai[size];
S1M.EtoBil=EtoBil[size];
S1M.InitBalloon(size);
if(i==0) {
S1[i].SendMessage("PlayStart2");
S1size=size;
}
yield return new WaitForSeconds(2f);
}

// Destroyed balloons test false, so this waits until all 15 have popped or flown off the top.
while(FindBalloons()>0) { 	yield return new WaitForSeconds(.5f); }

}

// ТУТ УДАЧА
int star=0;
// With cBallCount 30, three stars need no misses and at least 120 hits. Two stars need fewer than
// 3 misses and 60 hits, and one star needs fewer than 9 misses and more than 30 hits.
if(BallFalse==0 & BallOk>=cBallCount*4) {star=3; }
else if(BallFalse<3 & BallOk>=cBallCount*2) {star=2; }
else if(BallFalse<9 & BallOk>cBallCount) {
star=1;
}
else {star=0; }

string level=Application.loadedLevelName;
// With no saved value the default equals star, so the first result is always stored. After that
// the plain key keeps the best score, while the "p" key holds the latest one.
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
if(S1[i]) { res=1; break; }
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
// Any balloon with the target's size counts as a hit, not only the first one spawned.
if(hit.collider.gameObject.GetComponent<MoveBalloonUp3d_3>().size==S1size) {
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
