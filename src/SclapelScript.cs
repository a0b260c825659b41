/*
 * Drives a drag-to-cut step: pressing the object enlarges and tilts it and shows Scalpelpointer,
 * dragging makes it follow the cursor, and releasing snaps it back. Once its box collider overlaps
 * SclapelCut's, the animators and sound start and OnComplete runs 4 seconds later, swapping the
 * cut for WoundAfterCut and sliding RedPicker in.
 */
using UnityEngine;

public class SclapelScript : MonoBehaviour {

	public GameObject StarParticles, RedPicker, Scalpelpointer, WoundAfterCut, SclapelCut;

	Vector3 ScreenPoint;
	Vector3 Offset;

	bool IsDone = false;
	bool isDragging;

	// Use this for initialization
	void Start () {

		SclapelCut.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown()
	{
		if (!IsDone) {
			Scalpelpointer.SetActive (true);
			isDragging = false;
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", -20f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// Stores the gap between the object and the cursor's world point, so dragging keeps
			// the grab point under the cursor instead of jumping the object there.
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}

	void OnMouseUp()
	{
		if (!IsDone) {
			Scalpelpointer.SetActive (false);
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// Rest position the scalpel returns to whenever a drag ends short of the cut.
			gameObject.transform.position = new Vector3 (2.27f, -3.54f , 0);
		}
	}

	void OnMouseDrag() {
		if (isDragging) {
			return;
		} else {
			Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

			Vector3 position = Camera.main.ScreenToWorldPoint (screenPoint) + Offset;
			transform.position = position;

			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(SclapelCut.GetComponent<BoxCollider>().bounds))
			{
				gameObject.GetComponent<AudioSource> ().enabled = true;
				Scalpelpointer.SetActive (false);

				// Setting both flags stops further dragging and the OnMouseUp reset, so OnComplete
				// runs undisturbed.
				IsDone = true;
				isDragging = true;
				gameObject.GetComponent<Animator> ().enabled = true;
				SclapelCut.GetComponent<Animator> ().enabled = true;
				Invoke ("OnComplete", 4f);
			}
		}		
	}
		
	public void OnComplete()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;
		SclapelCut.SetActive (false);
		WoundAfterCut.SetActive (true);
		StarParticles.SetActive (true);
		gameObject.SetActive (false);
		RedPicker.SetActive (true);
		iTween.MoveTo (RedPicker, iTween.Hash ("x", 2.19, "time", 0.7f, "easetype", iTween.EaseType.linear));
	}
}
