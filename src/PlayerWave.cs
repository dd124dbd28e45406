/*
 * A wave that keeps widening and reacts only to enemies of its own colour. Its colour flags are
 * set from its own tag during Update and never cleared. Red enemies are knocked along with the
 * wave, while blue, green and yellow enemies are destroyed.
 */
using UnityEngine;

public class PlayerWave : MonoBehaviour
{
    public bool isRed;
    public bool isBlue;
    public bool isYellow;
    public bool isGreen;
    public Rigidbody2D myRb;
    void Update()
    {
        // Only the width grows, by 0.05 per frame.
        transform.localScale += new Vector3(0.05f, 0f, 0f);
        // Tag checks run every frame, but each flag only ever changes from false to true.
        if (gameObject.tag == "Red Wave")
        {
            isRed = true;
        }
        if (gameObject.tag == "Blue Wave")
        {
            isBlue = true;
        }
        if (gameObject.tag == "Yellow Wave")
        {
            isYellow = true;
        }
        if (gameObject.tag == "Green Wave")
        {
            isGreen = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Red Enemy" && isRed == true)
        {
            var enemyRb = other.gameObject.GetComponent<Rigidbody2D>();
            // The red enemy is not destroyed: homing stops and it takes this wave's rigidbody
            // velocity, so it travels with the wave.
            other.gameObject.GetComponent<EnemyScript>().enabled = false;
            enemyRb.velocity = myRb.velocity;
        }

        if (other.gameObject.tag == "Blue Enemy" && isBlue == true)
        {
            // A matching blue, green or yellow enemy is removed immediately.
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "Green Enemy" && isGreen == true)
        {
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "Yellow Enemy" && isYellow == true)
        {
            Destroy(other.gameObject);
        }
    }

}
