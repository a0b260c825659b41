using UnityEngine;

public class ScaleUpdown : MonoBehaviour {

	// Use this for initialization
	void Start () {
	   // No time is given, so iTween's default duration is used, and the tween pulses the scale to
	   // 0.8 and back forever.
	   iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f,"y",0.8f, "easetype", iTween.EaseType.linear , "looptype", iTween.LoopType.pingPong));
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
