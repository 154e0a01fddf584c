/*
 * Plays a level of cBallCount rounds, each spawning three balloons of distinct sizes. S1 must be
 * popped first, tapping S2 is a miss, and S3 becomes the second target. S1 plays its start clip at
 * spawn, and two seconds after S1 is popped PlayNext announces S3. SharikTouch scores taps against
 * the three stored sizes, and each round waits until all three objects are gone before the final
 * counts become 0–3 stars in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class InitGame3_3 : MonoBehaviour {
public float cBallCount = 30f;
public GameObject[] ballon;
public GameObject[] oblaka;
public GameObject[] oblaka2;
public Image img;
public AudioSource AS;
public AudioClip[] molodez;
public AudioClip[] LopniSharik;
public AudioClip[] EtoBil;


private GameObject S1;
private GameObject S2;
private GameObject S3;
private int S1size;
private int S2size;
private int S3size;

private int BallOk;
private int BallFalse;
/// <summary>
/// Set once S1 is popped in the current round. It lets a later tap on S3 score and blocks a second
/// S1 hit, and it is reset at the start of each round.
/// </summary>
private bool molod;

RaycastHit hit;
	
	// Use this for initialization
	void Start () {
   StartCoroutine(BallInit());
   
   for(int i=0;i<12;i++) { var o=Instantiate(oblaka[Random.Range(0,oblaka.Length)]); o.name="obloko"; }
   StartCoroutine(Zoblako());
   
   }

	public IEnumerator BallInit() {
for(int i=0; i<cBallCount; i++ ) {
molod=false;
img.fillAmount=(cBallCount-i-1)/cBallCount;
S1=Instantiate(ballon[Random.Range(0,ballon.Length)]);
int size=Random.Range(0,3);
MoveBalloonUp3d_3 S1M=S1.GetComponent<MoveBalloonUp3d_3>();
S1M.LopniSharik=LopniSharik[size];
S1M.EtoBil=EtoBil[size];
S1M.InitBalloon(size);
S1size=size;

S2=Instantiate(ballon[Random.Range(0,ballon.Length)]);
int size2=Random.Range(0,3);
// Rerolls until the size differs from S1's. Together with the loop for size3, this makes a round's
// three sizes 0, 1 and 2 in some order, so a size alone identifies which balloon was tapped.
while(size==size2) { size2=Random.Range(0,3); }
MoveBalloonUp3d_3 S2M=S2.GetComponent<MoveBalloonUp3d_3>();
S2M.LopniSharik=LopniSharik[size2];
S2M.EtoBil=EtoBil[size2];
S2M.InitBalloon(size2);
S2size=size2;

S3=Instantiate(ballon[Random.Range(0,ballon.Length)]);
int size3=Random.Range(0,3);
while(size==size3 | size2==size3) { size3=Random.Range(0,3); }
MoveBalloonUp3d_3 S3M=S3.GetComponent<MoveBalloonUp3d_3>();
S3M.LopniSharik=LopniSharik[size3];
S3M.EtoBil=EtoBil[size3];
S3M.InitBalloon(size3);
S3size=size3;
S1.SendMessage("PlayStart");

// Balloons leave only by popping or by flying off the top, so a round lasts until the slowest of
// the three is gone.
while(S1 | S2 | S3) { yield return new WaitForSeconds(.5f); }
}

// ТУТ УДАЧА
int star=0;
// The top two ratings need both pops of every round. With 30 rounds, BallOk must equal 60.
if(BallFalse==0 & BallOk==cBallCount*2) {star=3; }
else if(BallFalse<3 & BallOk==cBallCount*2) {star=2; }
else if(BallFalse<5 & BallOk>cBallCount*2-3) {
// One star allows up to four misses and needs at least 58 scoring pops when cBallCount is 30,
// since 60-3 = 57 must be exceeded.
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

public IEnumerator Zoblako() {
for(int i=0; i<oblaka2.Length; i++) {
yield return new WaitForSeconds(25f);
var o=Instantiate(oblaka2[i]); o.name="obloko2";
}
StartCoroutine(Zoblako());
}

public IEnumerator PlayNext() {
yield return new WaitForSeconds(2f);

// Runs only after a correct S1 pop. S3, if still alive, plays its start clip, and otherwise the
// leftover S2 is sped up.
if(S3) { S3.SendMessage("PlayStart"); }
else {
if(S2) { S2.SendMessage("SetSpeedMax"); }
if(S3) { S3.SendMessage("SetSpeedMax"); }}
}

  void Update () {
		
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
        		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        
        		if(Physics.Raycast(ray,out hit) && hit.collider.gameObject.name.Contains("balloon")) {
        				SharikTouch();
        		
        		}
		}
else if (Input.GetMouseButtonDown(0)) {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
		if(Physics.Raycast(ray,out hit) && hit.collider.gameObject.name.Contains("balloon")) {
		
		SharikTouch();
		
		}
} 


}

void SharikTouch() {

// S1 scores once per round, and because sizes are distinct within a round, matching S1size picks
// out S1. The return skips the S3 check below.
if(!molod && S1 && hit.collider.gameObject.GetComponent<MoveBalloonUp3d_3>().size==S1size) {
molod=true;
BallOk++;
hit.collider.gameObject.SendMessage("boom");
if(PlayerPrefs.GetInt("Vibro",1)==1) { Handheld.Vibrate(); }
AS.clip=molodez[Random.Range(0,molodez.Length)];
AS.Play();
StartCoroutine(PlayNext());
return;

} else if(S2 && hit.collider.gameObject.GetComponent<MoveBalloonUp3d_3>().size==S2size) {
// Tapping S2 counts a miss whether or not S1 has already been popped.
BallFalse++;
hit.collider.gameObject.SendMessage("PlayError");
hit.collider.gameObject.SendMessage("boom");
if(PlayerPrefs.GetInt("Vibro",1)==1) { Handheld.Vibrate(); }

}

// The third balloon scores only after the first has been popped, and tapping it earlier is a miss
// with the error voice. Either way it pops.
if(S3 && hit.collider.gameObject.GetComponent<MoveBalloonUp3d_3>().size==S3size) {
hit.collider.gameObject.SendMessage("boom");
if(PlayerPrefs.GetInt("Vibro",1)==1) { Handheld.Vibrate(); }
if(molod) {
BallOk++;
AS.clip=molodez[Random.Range(0,molodez.Length)];
AS.Play();
// After the second target, the leftovers are sped up. S2 may already have been sped up by
// PlayNext, and each call multiplies its speed again.
if(S2) { S2.SendMessage("SetSpeedMax"); } if(S3) { S3.SendMessage("SetSpeedMax"); }
} else { BallFalse++; hit.collider.gameObject.SendMessage("PlayError"); }
}

}

}
