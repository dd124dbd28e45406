/*
 * The ultimate blast expands in both directions, throws every enemy it touches outward, and
 * removes itself waitTime seconds after meeting the player.
 */
using UnityEngine;

public class UltimateWave : MonoBehaviour
{
    public float startTime;
    public bool dropping;
    public float waitTime = 5f;

    // Update is called once per frame
    void Update()
    {
        // Adds 0.05 to both width and height every frame.
        transform.localScale += new Vector3(0.05f, 0.05f, 0f);
        if (Time.time >= startTime + waitTime && dropping == true)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Red Enemy" || other.gameObject.tag == "Blue Enemy" || other.gameObject.tag == "Green Enemy" || other.gameObject.tag == "Yellow Enemy")
        {
            Rigidbody2D enemyRb = other.gameObject.GetComponent<Rigidbody2D>();
            other.gameObject.GetComponent<EnemyScript>().enabled = false;
            // Velocity equals the enemy's position vector, so it flies away from the origin faster
            // the farther out it is; for example, (3, 4) gives speed 5.
            enemyRb.velocity = new Vector2(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
        }

        if (other.gameObject.tag == "Player")
        {
            // Each new contact with the player restarts the countdown; with the default waitTime
            // the blast is destroyed 5 seconds after the latest one.
            startTime = Time.time;
            dropping = true;
        }
    }
}
