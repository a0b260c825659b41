/*
 * Button handlers for the final scene that set shared GameManager flags and then load scene 1 or
 * the scene 0 menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void NextPatient()
    {
        SceneManager.LoadScene(1);
        // LoadScene finishes only on the next frame, so these flags are already set when the
        // loaded scene's Start reads them.
        GameManager.Instance.level4 = true;
        GameManager.Instance.level = 4;
    }
    public void backButton()
    {
       SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Home = 1 makes MainMenu show its loading object, and Cp makes LoadingScript show the cross
    /// promotion once.
    /// </summary>
    public void Home()
    {
        GameManager.Instance.replay = true;
        GameManager.Instance.level = 0;
        GameManager.Instance.Cp = true;
        GameManager.Instance.Home = 1;
        SceneManager.LoadScene(0);
    }

    public void Replay()
    {
        GameManager.Instance.replay = true;
        GameManager.Instance.level = 0;
        SceneManager.LoadScene(1);
    }
}
