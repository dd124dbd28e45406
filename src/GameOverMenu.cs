/*
 * The game-over Continue button loads the "Title Menu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public string mainMenu;
    public string startGame;

    public void Continue()
    {
        SceneManager.LoadScene("Title Menu");
    }
}
