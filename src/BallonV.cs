/*
 * Keeps a balloon sprite rising through its Rigidbody2D and, once it passes a height of about 80,
 * respawns it below with a new random sprite, x position and speed.
 */
using UnityEngine;

public class BallonV : MonoBehaviour
{
    public Sprite [] BalloonSprites;
    SpriteRenderer spriteRenderer;
    public float speed = 1;
    void InitBalloon(int y) {
        spriteRenderer.sprite = BalloonSprites[Random.Range(0, BalloonSprites.Length)];
        var pos = new Vector3();
        // The integer overload excludes its upper bound, so x ranges from -7 to 7.
        pos.x = Random.Range(-7, 8);
        pos.y = y;
        // Speed is 1 or 2, giving an upward velocity of 5 or 10.
        speed = Random.Range(1, 3);
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * speed * 5;
        gameObject.transform.position = pos;
    }

    void Start()
    {
        // This must run before InitBalloon, which uses spriteRenderer.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        InitBalloon(Random.Range(-30, -70));
    }

    void FixedUpdate () {
        var pos = gameObject.transform.position;
        // Velocity is reset on every physics step, so the rise rate stays fixed.
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * speed * 5;
        pos.y += speed;
        if (pos.y > 80) {
            InitBalloon(Random.Range(-30, -70));
        }
        
    }   
    }
