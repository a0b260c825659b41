/*
 * Level map. Start uses GameManager.level to unlock and highlight buttons, and each button handler
 * loads its scene only if its levelN flag is set, logging the screen through DMAD first. CheckUp
 * is the only handler with no gate. Escape returns to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
    public GameObject Buttonz;
    public GameObject Locks;

	// Use this for initialization
	void Start () {
		DMAD.Instance.LogScreen ("Level Selection");
        // level must be a valid child index in both Locks and Buttonz, or GetChild fails.
        Locks.transform.GetChild(GameManager.Instance.level).gameObject.SetActive(false);
        Buttonz.transform.GetChild(GameManager.Instance.level).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // For level 4, buttons 0 to 3 lose their highlight child while button 4 keeps it, and
        // locks 0 to 4 are hidden.
        for(int i=0; i< GameManager.Instance.level; i++)
        {
            Buttonz.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        // On replay the whole lock group is hidden, so every button looks open, though the
        // handlers still check the levelN flags.
        if(GameManager.Instance.replay)
        {
            Locks.SetActive(false);
        }
        else
        {
        for(int i=0; i< GameManager.Instance.level; i++)
        {
            Locks.transform.GetChild(i).gameObject.SetActive(false);
        }
        }
        
	}
	
	// Update is called once per frame
	void Update () {

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
	}
    public void CheckUp()
    {
		DMAD.Instance.LogScreen ("CheckUpScene Character1");
        SceneManager.LoadScene(2);
    }
    public void CleaningScene()
    {
        if(GameManager.Instance.level1)
        {
		DMAD.Instance.LogScreen ("Cleaning Scene Character1");
            SceneManager.LoadScene(3);
        }
    }
    public void OperationScene()
    {
        if(GameManager.Instance.level2)
        {
		DMAD.Instance.LogScreen ("Operation Scene character1 ");
            SceneManager.LoadScene(4);
        }
    }
    public void FinalScene()
    {
        if(GameManager.Instance.level3)
        {
            // Cp set here is consumed by LoadingScript.CallAds, which then picks the cross
            // promotion over an interstitial.
            GameManager.Instance.Cp = true;
		DMAD.Instance.LogScreen ("Final Scene Character1 ");
            SceneManager.LoadScene(5);
        }
    }
    public void CheckUp2()
    {
        if(GameManager.Instance.level4)
        {
		DMAD.Instance.LogScreen ("Character2 Checkup Scene ");
            SceneManager.LoadScene(8);
        }
    }
    public void CleaningScene2()
    {
        if(GameManager.Instance.level5)
        {
		DMAD.Instance.LogScreen ("Character2 Cleaning Scene ");
            SceneManager.LoadScene(9);
        }
    }
    public void OperationScene2()
    {
        if(GameManager.Instance.level6)
        {
		DMAD.Instance.LogScreen ("Character2 Operation Scene ");
            GameManager.Instance.stictch = true;
            SceneManager.LoadScene(10);
        }
    }
    public void FinalScene2()
    { if(GameManager.Instance.level7)
        {
        GameManager.Instance.Cp = true;
		DMAD.Instance.LogScreen ("Character2 Final Scene ");
        SceneManager.LoadScene(11);
    }
}
}
