/*
 * Returns to the title scene by loading "Title Menu" directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackSettings : MonoBehaviour
{
    public string mainMenu;

    public void Back()
    {
        SceneManager.LoadScene("Title Menu");
    }
}
