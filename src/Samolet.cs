/*
 * Slides the object left each physics step and respawns it at a random height after it passes x =
 * -40.
 */
using UnityEngine;

public class Samolet : MonoBehaviour {
	public float speed = 1;

	private void InitPlane(int x) {
		var pos = new Vector3 ();
		pos.x = x;
		pos.y = UnityEngine.Random.Range (5, 22);
		// Integer Range excludes its maximum, so speed is 1 or 2 and height is 5 to 21.
		speed = UnityEngine.Random.Range (1, 3);
		transform.position = pos;
	}

	void Start () {
		InitPlane (40);
	}

	void FixedUpdate () {
		var pos = transform.position;
		pos.x -= speed / 10;
		transform.position = pos;

		if (pos.x < -40) {
			InitPlane (80);
		}
	}

}
