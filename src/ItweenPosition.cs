using UnityEngine;

public class ItweenPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Moves the object to y -4.23 in 0.05 seconds, which looks almost instant.
        iTween.MoveTo(gameObject, iTween.Hash("y",-4.23f, "time", 0.05f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
