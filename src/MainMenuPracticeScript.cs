/*
 * Menu button handlers that either load the scene following the active one in build order or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuPracticeScript : MonoBehaviour
{

    public void PlayGame()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
         
        
    }
    
    public void QuitGame()
    {
        Debug.Log("QUIT!");
        
        
         Application.Quit();
    }

}
