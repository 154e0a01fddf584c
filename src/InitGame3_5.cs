/*
 * Plays a level of cBallCount rounds, each spawning 17 balloons two seconds apart, with the first
 * balloon as the target. A tap scores only on a balloon whose name matches the target's, so it
 * must share both prefab and size. Slots 4, 7, 11 and 16 copy the target's prefab and size, giving
 * at least four matches per round besides random ones. A round ends when all 17 slots are empty,
 * and the counts then become 0–3 stars saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class InitGame3_5 : MonoBehaviour {
public float cBallCount = 30f;
public GameObject[] ballon;
public GameObject[] oblaka;
public GameObject[] oblaka2;
public Image img;
public AudioSource AS;
public AudioClip[] molodez;


private int BallOk;
private int BallFalse;
GameObject[] S1=new GameObject[17];
string S1name;
int S1rnd;
int S1size;
RaycastHit hit;
	
void Start () {
   StartCoroutine(BallInit());
   for(int i=0;i<12;i++) { var o=Instantiate(oblaka[Random.Range(0,oblaka.Length)]); o.name="obloko"; }
   
   StartCoroutine(Zoblako());
   
}

public IEnumerator BallInit() {
for(int str=0; str<cBallCount; str++ ) {
img.fillAmount=(cBallCount-str-1)/cBallCount;

for(int i=0; i<S1.Length; i++) {

int rnd;
int size;
rnd=Random.Range(0,ballon.Length);
size=Random.Range(0,3);
// S1rnd and S1size are set when slot 0 spawns, before slot 4, so the copies always follow the
// current round's target.
if(i==4 | i==7 | i==11 | i==16) { rnd=S1rnd; size=S1size; }
S1[i]=Instantiate(ballon[rnd]);
// Appending the size makes the name encode prefab and size together. Instantiate already names the
// copy after its prefab, so equal names mean equal prefab and size.
S1[i].name=S1[i].name+size;
MoveBalloonUp3d_5 S1M=S1[i].GetComponent<MoveBalloonUp3d_5>();
S1M.InitBalloon(size);
if(i==0) {
S1[i].SendMessage("PlayStart2");
S1name=S1[0].name;
S1rnd=rnd;
S1size=size;
}
// With 17 spawns two seconds apart, a round spends 34 s spawning before the empty-slot wait.
yield return new WaitForSeconds(2f);
}

while(FindBalloons()>0) { 	yield return new WaitForSeconds(.5f); }

}

// ТУТ УДАЧА
int star=0;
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
// A same-size balloon from a different prefab counts as a miss here.
if(hit.collider.gameObject.name==S1name) {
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
