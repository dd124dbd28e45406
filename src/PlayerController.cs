/*
 * Controls the player. The arrow keys rotate it, and D, W, A and S fire red, blue, green and
 * yellow wave prefabs in the direction it faces. The static count is a meter shared with the wave
 * scripts and LevelLoader: it starts at 50 and is kept between 0 and 100. Reaching 100 arms an
 * ultimate that Space releases. Enemies touching the player drain the meter once on contact and
 * then once every second while they stay.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject redWave;
    public GameObject blueWave;
    public GameObject greenWave;
    public GameObject yellowWave;
    public Animator anim;
    public float waveSpeed = 5f;
    public bool beatReady;
    public GameObject ultBeat;
    /// <summary>
    /// Static, so waves and LevelLoader read and change one value; other scripts' additions can
    /// briefly pass 100 until the next clamp here.
    /// </summary>
    public static float count;
    public bool isHit;
    public float hitTime;
    // Start is called before the first frame update
    void Start()
    {
        count = 50;
        beatReady = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping first means, for example, that 98 + 5 = 103 becomes 100, which then arms the
        // ultimate below.
        count = Mathf.Clamp(count, 0f, 100f);
        // Runs before the pause return, so the animator still reflects readiness while paused.
        anim.SetBool("isReady", beatReady);
        // While the pause menu holds time at zero, the player neither turns nor fires.
        if (Time.timeScale == 0f)
        {
            return;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Turns 5 degrees per frame, so the turn speed depends on the frame rate.
            transform.Rotate(Vector3.forward * 5f);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.back * 5f);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            var myWave = Instantiate(redWave);
            var waveRb = myWave.GetComponent<Rigidbody2D>();
            // Each wave starts at the player's position and rotation and moves along transform.up
            // at waveSpeed, that is, the way the player faces.
            myWave.transform.position = transform.position;
            myWave.transform.rotation = transform.rotation;
            waveRb.velocity = transform.up * waveSpeed;
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            var myWave = Instantiate(blueWave);
            var waveRb = myWave.GetComponent<Rigidbody2D>();
            myWave.transform.position = transform.position;
            myWave.transform.rotation = transform.rotation;
            waveRb.velocity = transform.up * waveSpeed;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            var myWave = Instantiate(greenWave);
            var waveRb = myWave.GetComponent<Rigidbody2D>();
            myWave.transform.position = transform.position;
            myWave.transform.rotation = transform.rotation;
            waveRb.velocity = transform.up * waveSpeed;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            var myWave = Instantiate(yellowWave);
            var waveRb = myWave.GetComponent<Rigidbody2D>();
            myWave.transform.position = transform.position;
            myWave.transform.rotation = transform.rotation;
            waveRb.velocity = transform.up * waveSpeed;
        }

        if (count >= 100f)
        {
            // Once set, beatReady stays true until Space uses it, even if the meter later drops
            // below 100.
            beatReady = true;
        }

        if (Input.GetKeyDown(KeyCode.Space) && beatReady == true)
        {
            // Using the ultimate resets the meter to 50 and spawns ultBeat at the prefab's own
            // transform.
            count = 50f;
            beatReady = false;
            Instantiate(ultBeat);
        }

        // Contact damage: entering costs 5 and sets hitTime, then each full second of overlap
        // costs another 5. For example, entering at t=10 takes 50 to 45, and still touching at
        // t=11 takes it to 40.
        if (isHit && Time.time >= hitTime + 1f)
        {
            hitTime = Time.time;
            count -= 5f;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Red Enemy" || col.gameObject.tag == "Green Enemy" || col.gameObject.tag == "Blue Enemy" || col.gameObject.tag == "Yellow Enemy")
        {
            count -= 5f;
            hitTime = Time.time;
            // Turning off homing and zeroing velocity stops the enemy at the player instead of
            // letting it keep pushing into it.
            col.gameObject.GetComponent<EnemyScript>().enabled = false;
            col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Red Enemy" || col.gameObject.tag == "Green Enemy" || col.gameObject.tag == "Blue Enemy" || col.gameObject.tag == "Yellow Enemy")
        {
            isHit = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Red Enemy" || col.gameObject.tag == "Green Enemy" || col.gameObject.tag == "Blue Enemy" || col.gameObject.tag == "Yellow Enemy")
        {
            // Leaving clears isHit even if other enemies still overlap; OnTriggerStay2D sets it
            // again on the next physics step for those that remain.
            isHit = false;
        }
    }
}
