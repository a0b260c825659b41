/*
 * Main menu controller. It shows the loading overlay when GameManager.Home is 1, toggles
 * background mute with a matching pair of buttons, opens the exit panel on Escape, and opens links
 * returned by DMAD.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
    public GameObject loading;
    public GameObject MusicButton;
    public GameObject BgSound;
    public GameObject SoundOffButton;
    public GameObject ExitMenu;
	void Start () {
		DMAD.Instance.LogScreen ("Main Menu Scene");
        // This class does not reset Home, so once Home is 1 the overlay shows on each later start
        // of this scene.
        if(GameManager.Instance.Home == 1)
        {
            loading.SetActive(true);
        }
	}
	public void LevelSelection()
    {
        SceneManager.LoadScene(1);
    }
	// Update is called once per frame
	void Update () {
	   if(Input.GetKeyDown(KeyCode.Escape) && ExitMenu != null)
       {
           ExitMenu.SetActive(true);
       }
	}
    /// <summary>
    /// MusicButton and SoundOffButton are swapped so only the one matching the current mute state
    /// is visible.
    /// </summary>
    public void Soundoff()
    {
        SoundOffButton.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = true;
        MusicButton.SetActive(false);
    }
    public void SoundOn()
    {
        SoundOffButton.SetActive(false);
        MusicButton.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = false;
        
    }
    public void ExitPanel()
    {
            ExitMenu.SetActive(false);
            
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void RateUs()
    {
        Debug.Log("RateUs");
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }
    public void MoreFun()
    {
        Debug.Log("More Fun");
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    
}
