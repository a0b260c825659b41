/*
 * Handles a click on the x-ray machine: it shrinks, and half a second later onComplete2 silences
 * it, hides XrayPoint, slides it off to x -7 and brings Picker, Bottel and Cotton in.
 */
using UnityEngine;

public class XrayLargemachineSc : MonoBehaviour
{

	public GameObject XrayPoint, StarParticles, Picker, Bottel, Cotton;

	Vector3 ScreenPoint;
	Vector3 Offset;

	// Use this for initialization
	void Start ()
	{
		GetComponent<AudioSource> ().enabled = true;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		// Each click schedules its own call, with the delay matching the 0.5 s shrink.
		Invoke ("onComplete2", 0.5f);
	}

	public void onComplete2 ()
	{
		GetComponent<AudioSource> ().enabled = false;
		XrayPoint.SetActive (false);
		Debug.Log ("OnComp");
		StarParticles.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Picker.SetActive (true);
		iTween.MoveTo (Picker, iTween.Hash ("x", 2.23f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Bottel.SetActive (true);
		iTween.MoveTo (Bottel, iTween.Hash ("x", 1.88f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Cotton.SetActive (true);
		// Marks Cotton as shown so XrayScript.onComplete2 does not slide it in a second time.
		GameManager.Instance.Cotton = true;
		iTween.MoveTo (Cotton, iTween.Hash ("x", 1.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}
