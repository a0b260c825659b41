using UnityEngine;
using UnityEngine.SceneManagement;

public class OperationMain : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Loads the menu by build index 1, so scene order in the build settings matters.
    /// </summary>
    public void BackButton()
    {
        SceneManager.LoadScene(1);
    }
}
