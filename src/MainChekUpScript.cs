/*
 * Button handlers that each load the scene at build index 1; the Next and CleaningScene2 handlers
 * also set a level flag and a level number on the shared GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainChekUpScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void NextButton()
    {
        // LoadScene does not finish until the next frame, so the GameManager writes after it still
        // run in this frame.
        SceneManager.LoadScene(1);
        GameManager.Instance.level1 =true;
        GameManager.Instance.level=1;
    }

    public void BackButton()
    {
        SceneManager.LoadScene(1);
        
    }
    
    public void CleaningScene2()
    {
        SceneManager.LoadScene(1);
        GameManager.Instance.level5 = true;
        GameManager.Instance.level = 5;
    }
}
