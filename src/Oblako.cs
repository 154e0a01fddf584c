/*
 * Drifts a cloud leftward forever. When it passes x = -30 it reappears at x = 27 with a new height
 * and speed. Faster clouds are scaled larger and drawn in a higher sorting layer, which fakes
 * depth.
 */
using UnityEngine;

public class Oblako : MonoBehaviour
{
    public GameObject obloko;
   
    public Transform t;
  
    public float speed = 1;
    void InitCloud(float x)
    {
        Vector3 InitPos = new Vector3();

        InitPos.x = x;
        InitPos.y = Random.Range(-15f, 24f);
        InitPos.z = 7;
        // The int overload yields 1..9. Speed 9 gives scale 4 and sortingOrder -2, while speed 1
        // gives scale about 1.33 and sortingOrder -10.
        speed = Random.Range(1, 10);
      

        t.localScale = new Vector3(1 + speed / 3, 1 + speed / 3, 1);

        t.position = InitPos;
        SpriteRenderer spriteRenderer = obloko.GetComponent<SpriteRenderer>();

        spriteRenderer.sortingOrder = Mathf.RoundToInt(speed) - 11;

    }
    // Start is called before the first frame update
    void Start()
    {
        // This replaces any Transform assigned to t in the inspector.
        t = obloko.transform;

        InitCloud(Random.Range(-25, 25));
    }

    // Update is called once per frame
    void Update()
    {

        var p = t.position;

        p.x = p.x - speed * Time.deltaTime;

        if (p.x < -30)
        {
            // Respawning skips the position write, so InitCloud's position stands for this frame.
            InitCloud(27);
        }
        else
        {
            t.position = p;
        }
    }
}
