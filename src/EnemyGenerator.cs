/*
 * Moves back and forth horizontally and spawns enemies in bursts of three at its own position.
 * startTime and generateTime gate each spawn, and count tracks the burst. When a burst ends, the
 * timers restart, which leaves a longer gap before the next one.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    Vector3 GeneratorPosition;
    public float startTime;
    public float generateTime;
    public int count;
    private Rigidbody2D myRb;
    private bool isLeft;
    private bool isRight = true;
    public GameObject red;
    public GameObject blue;
    public GameObject green;
    public GameObject yellow;
    public GameObject colour;
    public float speed = 5f;
    public GameObject[] myEnemies = new GameObject[5];
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        generateTime = startTime + 2;
        myRb = GetComponent<Rigidbody2D>();
        myEnemies[0] = red;
        myEnemies[1] = blue;
        myEnemies[2] = green;
        myEnemies[3] = yellow;
        myEnemies[4] = colour;
    }

    // Update is called once per frame
    void Update()
    {
        // Random.Range with int arguments excludes the upper bound, so the index is drawn from 0
        // to 3.
        int enemySpawnIndex = Random.Range(0, 4);
        if (Time.time >= startTime + 1.5f && count < 3)
        {
            // With t0 as the start time, generateTime is t0+2, so the first spawn comes at t0+3
            // and the next two follow one second apart (t0+4 and t0+5).
            if (Time.time >= generateTime + 1)
            {
                generateTime = Time.time;
                GeneratorPosition = gameObject.transform.position;
                GameObject newEnemy = Instantiate(myEnemies[enemySpawnIndex]);
                newEnemy.transform.position = GeneratorPosition;
                count++;
            }
        }
        if (count >= 3)
        {
            // The reset runs in the same frame as the third spawn. From a reset at time T, the
            // next spawn must wait until both T+1.5 and (T+3)+1 have passed, so it comes at T+4.
            startTime = Time.time;
            generateTime = Time.time + 3;
            count = 0;
        }

        if (isLeft)
        {
            // Velocity is set before the edge checks below, so a reversal takes effect on the
            // following frame.
            myRb.velocity = new Vector3(-speed, 0f, 0f);
        }

        if (isRight)
        {
            myRb.velocity = new Vector3(speed, 0f, 0f);
        }

        // The flags flip at x = ±4.5, and isRight starts true, so the sweep begins by moving
        // right.
        if (transform.position.x >= 4.5f)
        {
            isRight = false;
            isLeft = true;
        }

        if (transform.position.x <= -4.5f)
        {
            isLeft = false;
            isRight = true;
        }
    }
}
