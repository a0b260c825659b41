/*
 * Runs the x-ray placement step: the object slides in on start, follows the cursor while dragged
 * with its grab offset kept, and snaps back to its rest spot on release. Dropping it on XrayPoint
 * while that collider is enabled hides it and grows XrayMachine; 5 seconds later OnComplete
 * shrinks the machine, and 0.5 seconds after that onComplete2 moves it off and brings the tools
 * in.
 */
using UnityEngine;

public class XrayScript : MonoBehaviour
{

	public GameObject StarParticles, Picker, Bottel, Cotton, XrayMachine, XrayPoint;

	Vector3 ScreenPoint;
	Vector3 Offset;

	bool IsDone = false;
	bool isDragging;

	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", 2.13f, "time", 0.7f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	void OnMouseDown ()
	{
		// XrayPoint is shown on press so its collider can be tested during the drag, and it is
		// hidden again on release.
		XrayPoint.SetActive (true);
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));	
		ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
	}

	void OnMouseUp ()
	{
		if (!IsDone) {
			
			XrayPoint.SetActive (false);
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			gameObject.transform.position = new Vector3 (2.13f, -3.7f);
		}
	}



	void OnMouseDrag ()
	{
		if (isDragging) {
			return;
		} else {
			Vector3 screenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 position = Camera.main.ScreenToWorldPoint (screenPoint) + Offset;
			transform.position = position;

			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (XrayPoint.GetComponent<BoxCollider> ().bounds)) {
				// Only reacts while XrayPoint's collider is enabled, so an overlap with a disabled
				// point leaves the drag going.
				if (XrayPoint.GetComponent<BoxCollider> ().enabled) {
					gameObject.SetActive (false);
					XrayMachine.SetActive (true);
					XrayPoint.SetActive (true);
					iTween.ScaleTo (XrayMachine, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					Invoke ("OnComplete", 5f);
				}
			}
		}
	}



	public void OnComplete ()
	{
		XrayMachine.GetComponent<AudioSource> ().enabled = false;
		iTween.ScaleTo (XrayMachine, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		XrayPoint.SetActive (false);
		// Waits out the 0.5 s shrink before the machine is moved off.
		Invoke ("onComplete2", 0.5f);


	}

	public void onComplete2 ()
	{
		Debug.Log ("OnComp");
		StarParticles.SetActive (true);
		iTween.MoveTo (XrayMachine, iTween.Hash ("x", -7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Picker.SetActive (true);
		iTween.MoveTo (Picker, iTween.Hash ("x", 2.23f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Bottel.SetActive (true);
		iTween.MoveTo (Bottel, iTween.Hash ("x", 1.88f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Skips Cotton when XrayLargemachineSc has already set the flag after bringing it in
		// itself.
		if (!GameManager.Instance.Cotton) {
			Cotton.SetActive (true);
			iTween.MoveTo (Cotton, iTween.Hash ("x", 1.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}

	}
}
