using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape toggles isPaused, and each Update shows or hides the canvas and sets Time.timeScale to
/// match.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public string mainMenu;
    public string settings;
    public bool isPaused;
    public GameObject pauseMenuCanvas;

    // Update is called once per frame
    void Update()
    {
        // The flag is applied before the Escape check, so a toggle shows up on the next frame.
        if (isPaused == true)
        {
            pauseMenuCanvas.SetActive(true);
            Time.timeScale = 0f;
        }
        else
        {
            pauseMenuCanvas.SetActive(false);
            Time.timeScale = 1f;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;
        }
    }

    /// <summary>
    /// Resume only clears the flag; the next Update hides the canvas and restores the time scale to
    /// 1.
    /// </summary>
    public void Resume()
    {
        isPaused = false;
    }

    public void Settings()
    {
        SceneManager.LoadScene("Settings Menu Game");
    }

    public void Exit()
    {
        SceneManager.LoadScene("Title Menu");
    }
}
