/*
 * Moves a balloon sprite upward through physics and recycles it at the bottom once it climbs past
 * the top. Start caches the components, then InitBalloon picks a random sprite, horizontal
 * position and speed. Update keeps resetting the upward velocity and checks the height.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveUpBalloon : MonoBehaviour
{
    public GameObject Balloon;
    public Sprite[] BalloonSprites;
    SpriteRenderer spriteRenderer; 
    public float speed = 1;
    Rigidbody2D RB;
    Transform t;
    /// <summary>
    /// Int Random.Range excludes its maximum, so x falls in -500..499. Speed is 90..1000 divided by
    /// 150, about 0.6..6.67.
    /// </summary>
    void InitBalloon(int y)
    {
        spriteRenderer.sprite = BalloonSprites[Random.Range(0, BalloonSprites.Length)];
        Vector3 InitPos=new Vector3();
        InitPos.x = Random.Range(-500, 500);
        InitPos.y= y;
        // Update later sets velocity to speed*100. For speed 2 that is 200 units per second,
        // versus 100 here.
        speed = Random.Range(90f, 1000f)/150;
        RB.velocity = Vector2.up*speed*50;
        t.position=InitPos;
        
    }
    void Start()
    {
        RB = GetComponent<Rigidbody2D>();
        t=Balloon.transform;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        InitBalloon(Random.Range(-1068, 1000));
    }

    void Update()
    {
        var p = t.position;
        RB.velocity = Vector2.up*speed*100;
        p.y = p.y + speed;
       
        // The test uses the current height plus speed, so respawn at -1068 happens slightly before
        // the balloon itself reaches 1084.
        if ( p.y > 1084)
        {
            InitBalloon(-1068);
        }
        
            
    }
}
