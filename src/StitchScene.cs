/*
 * Runs the stitching scene: it lowers the camera's ZoomFactor frame by frame, counts the button
 * presses that slide the two scalpels away, then starts the wound animation and brings the needle
 * in, while Next and Back load scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StitchScene : MonoBehaviour
{

	public GameObject StarParticles, Point1, Point2, ZoomCam, Needel, Wound, Scalpel1, Scalpel2;
	public int count;
	bool IsZoom = false;

	// Use this for initialization
	void Start ()
	{
		DMAD.Instance.LogScreen ("Stitching Scene Loaded");

	}
	// Update is called once per frame
	void Update ()
	{

		if (!IsZoom) {
			ZoomCam.GetComponent<tk2dCamera> ().ZoomFactor -= 0.005f;
			// Stops once ZoomFactor minus one more step rounds up to 1; e.g. 1.004 gives
			// ceil(0.999) = 1. The step is per frame, so its speed follows the frame rate.
			if (Mathf.CeilToInt (ZoomCam.GetComponent<tk2dCamera> ().ZoomFactor - 0.005f) == 1) {
				IsZoom = true;
			}
		}

		// Any two button presses reach 2; the increment to 3 makes this block run once.
		if (count == 2) {
			Wound.GetComponent<Animator> ().enabled = true;
			StarParticles.SetActive (true);
			Needel.SetActive (true);
			iTween.MoveTo (Needel, iTween.Hash ("x", 2.03f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			count++;

		}

	}

	public void Button1 ()
	{

		Scalpel1.GetComponent<AudioSource> ().enabled = true;
		count++;
		iTween.MoveTo (Scalpel1, iTween.Hash ("x", 6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		Point1.SetActive (false);
	}

	public void Button2 ()
	{Scalpel2.GetComponent<AudioSource> ().enabled = true;
		count++;
		iTween.MoveTo (Scalpel2, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		Point2.SetActive (false);
	}

	public void NextButton ()
	{

		if (GameManager.Instance.stictch) {
			SceneManager.LoadScene (1);
			GameManager.Instance.level7 = true;
			GameManager.Instance.level = 7;
		}
		else {
			SceneManager.LoadScene (1);
			GameManager.Instance.level3 = true;
			GameManager.Instance.level = 3;
		}
		
		
	}

	public void BackButton ()
	{
		SceneManager.LoadScene (1);

	}
}
