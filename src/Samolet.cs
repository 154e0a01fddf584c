using UnityEngine;

public class Samolet : MonoBehaviour {
	public float speed = 1;

	private void InitBalloon(int x) {
		var scale = new Vector3 ();
		scale.x = x;
		scale.y = UnityEngine.Random.Range (5, 22);
		// Integer Range excludes the maximum, so speed is only ever 1 or 2.
		speed = UnityEngine.Random.Range (1, 3);
		transform.position = scale;
	}

	void Start () {
		InitBalloon (40);
	}

	void FixedUpdate () {
		var scale = transform.position;
		scale.x -= speed / 10;
		transform.position = scale;

		if (scale.x < -40) {
			InitBalloon (80);
		}
	}

}
