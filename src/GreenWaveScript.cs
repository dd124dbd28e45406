/*
 * A widening green wave that raises the shared PlayerController.count on green hits and lowers it
 * on hits of other colours.
 */
using UnityEngine;

public class GreenWaveScript : MonoBehaviour
{
    public Rigidbody2D myRb;
    public bool isHit;
    public GameObject player;
    public PlayerController script;
    public int damage = 5;
    // Start is called before the first frame update
    void Start()
    {
        myRb = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds 0.05 to the width and 0.005 to the height, so the stretch depends on the
        // frame rate.
        transform.localScale += new Vector3(0.05f, 0f, 0f);
        transform.localScale += new Vector3(0f, 0.005f, 0f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Green Enemy")
        {
            var enemyRb = other.gameObject.GetComponent<Rigidbody2D>();
            other.gameObject.GetComponent<EnemyScript>().enabled = false;
            // Disabling EnemyScript stops the enemy from overwriting its velocity, so it keeps the
            // wave's velocity and drifts off with it; the meter rises by damage.
            enemyRb.velocity = myRb.velocity;
            PlayerController.count += damage;
            isHit = true;
        }

        // After a green hit has latched isHit, mismatched contacts stop subtracting damage for the
        // rest of this wave's life.
        if ((other.gameObject.tag == "Blue Enemy" && isHit == false) || (other.gameObject.tag == "Red Enemy" && isHit == false) || (other.gameObject.tag == "Yellow Enemy" && isHit == false))
        {
            PlayerController.count -= damage;
        }

    }
}
