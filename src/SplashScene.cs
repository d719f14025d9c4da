/*
 * Shows the splash for one second, then loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour {

    void Start()
    {
        Invoke("ShowSplashOver", 1);
    }

    void ShowSplashOver()
    {
        SceneManager.LoadScene("Loading");
    }

    void Update()
    {

    }
}
