/*
 * Title menu buttons: Start, Settings and Credits each load a fixed scene name, and Exit calls
 * Application.Quit, which has no effect in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public string startLevel;
    public string settings;
    public string credits;

    public void StartButton()
    {
        SceneManager.LoadScene("Difficulty");
    }

    public void SettingsButton()
    {
        SceneManager.LoadScene("Settings Menu");
    }

    public void CreditsButton()
    {
        SceneManager.LoadScene("Credits Screen");
    }
    public void ExitButton()
    {
        Application.Quit();
    }
}
