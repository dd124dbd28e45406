/*
 * Difficulty screen buttons: Easy, Medium and Hard load "Level One", "Level Two" and "Level
 * Three", and Back loads "Title Menu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficultyChange : MonoBehaviour
{
    public string easy;
    public string medium;
    public string hard;
    public string titleMenu;

    public void EasyButton()
    {
        SceneManager.LoadScene("Level One");
    }

    public void MediumButton()
    {
        SceneManager.LoadScene("Level Two");
    }

    public void HardButton()
    {
        SceneManager.LoadScene("Level Three");
    }


    public void Back()
    {
        SceneManager.LoadScene("Title Menu");
    }
}
