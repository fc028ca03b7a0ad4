using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes for menu buttons.
/// </summary>
public class GoTo : MonoBehaviour
{
    public void GoToMainScreen()
    {
        SceneManager.LoadScene("MainScreen");
    }
}
