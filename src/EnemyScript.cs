/*
 * Each frame, steers the enemy straight toward the world origin at a fixed speed and turns it to
 * face along its motion.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public Rigidbody2D myRb;
    private Vector2 normalizedDir;
    public float speed = 5f;

    // Update is called once per frame
    void Update()
    {
        // Negating the position gives the direction to the origin. For example, from (3, 4) the
        // normalized direction (-0.6, -0.8) times speed 5 gives (-3, -4).
        normalizedDir = new Vector2(-transform.position.x, -transform.position.y);
        myRb.velocity = normalizedDir.normalized * speed;
        transform.up = myRb.velocity;
    }
}
