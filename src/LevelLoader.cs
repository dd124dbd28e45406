/*
 * Loads the configured scene as soon as the shared meter reaches zero or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public string levelToLoad;

    void Update()
    {
        // The check runs every frame, and PlayerController clamps count at 0, so hitting the floor
        // triggers the load.
        if (PlayerController.count <= 0)
        {
            SceneManager.LoadScene(levelToLoad);
        }
    }
}
