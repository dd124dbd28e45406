/*
 * Sweeps vertically and spawns bursts of three copies of one enemy prefab at its own position.
 * startTime, generateTime and count set the rhythm, with a longer pause after each burst.
 */
using UnityEngine;

public class VertEnemyGenerator : MonoBehaviour
{
    public GameObject enemy;
    Vector3 GeneratorPosition;
    public float startTime;
    public float generateTime;
    public int count;
    private Rigidbody2D myRb;
    private bool isDown;
    private bool isUp = true;

    public float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        generateTime = startTime + 2;
        myRb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // From start time t0, generateTime is t0+2, so the first spawn is at t0+5 and the next two
        // come 3 seconds apart (t0+8 and t0+11).
        if (Time.time >= startTime + 3f && count < 3)
        {
            if (Time.time >= generateTime + 3)
            {
                generateTime = Time.time;
                GeneratorPosition = gameObject.transform.position;
                GameObject newEnemy = Instantiate(enemy);
                newEnemy.transform.position = GeneratorPosition;
                count++;
            }
        }
        if (count >= 3)
        {
            // After a reset at T, the next spawn must wait until both T+3 and (T+3)+3 have passed,
            // so there is a 6-second gap between bursts.
            startTime = Time.time;
            generateTime = Time.time + 3;
            count = 0;
        }

        if (isDown)
        {
            // Velocity is assigned before the edge checks, so a flip applies from the next frame;
            // the sweep starts moving up.
            myRb.velocity = new Vector3(0f, -speed, 0f);
        }

        if (isUp)
        {
            myRb.velocity = new Vector3(0f, speed, 0f);
        }

        // Direction flips at y = ±4.5, so the generator sweeps up and down across that span.
        if (transform.position.y >= 4.5f)
        {
            isUp = false;
            isDown = true;
        }

        if (transform.position.y <= -4.5f)
        {
            isDown = false;
            isUp = true;
        }
    }
}
