/*
 * Loading overlay. Start stretches child 0 to x scale 1 over three seconds and then deactivates
 * this object, while an ad is requested half a second in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
            iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1d, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete" , "oncompletetarget" , gameObject));
        Invoke("CallAds",0.5f);
	}
	public void onComplete()
	{
        gameObject.SetActive(false);
	}
 

	// Update is called once per frame
	void Update () {
	
	}
     public void CallAds()
     {
          
        // Cp is one-shot: it is cleared here, so only the next load after it was set gets the
        // cross promotion.
        if(GameManager.Instance.Cp )
        {
            GameManager.Instance.Cp = false;
               Debug.Log("Cp");
            DMAD.Instance.ShowCrossPromotion();
        }
        else
        {
            Debug.Log("Inter");
            DMAD.Instance.ShowInterstitial();
        }
     
     }
    
    
}
