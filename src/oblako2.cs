/*
 * Sends one cloud leftward across the view a single time. It starts at x = 27, moves at a fixed 3
 * units per second and destroys itself past x = -30, about 19 seconds later.
 */
using UnityEngine;

public class oblako2 : MonoBehaviour
{
    Transform t;

    public float speed = 1;
    void InitCloud(float x)
    {
        Vector3 InitPos = new Vector3();

        InitPos.x = x;
        InitPos.y = Random.Range(-13f, 22f);
        InitPos.z = 7;
        speed = 3;

        t.position = InitPos;
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        // With speed fixed at 3, the sortingOrder is always -8.
        spriteRenderer.sortingOrder = Mathf.RoundToInt(speed) - 11;

    }
    // Start is called before the first frame update
    void Start()
    {
        t = gameObject.transform;
        InitCloud(27);
    }

    // Update is called once per frame
    void Update()
    {

        var p = t.position;

        p.x = p.x - speed * Time.deltaTime;

        if (p.x < -30)
        {
            // The cloud is removed rather than recycled, so each instance crosses only once.
            Destroy(gameObject);
        }
        else
        {
            t.position = p;
        }
    }
}
