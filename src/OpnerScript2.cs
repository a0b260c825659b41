/*
 * Second opener step. On a hit the tool snaps to (-1.48, 0.42) and disables WoundAfterCut's
 * collider. After a 0.2 s scale tween, onComplete swaps WoundAfterCut for BoneOpening, moves
 * Point1 and the tool, and sets IsZoom. While IsZoom is set, Update grows the tk2dCamera
 * ZoomFactor each frame, and OnZoom ends the step by clearing IsZoom and loading scene index 6.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpnerScript2 : MonoBehaviour {
    public GameObject OpnerPointer2;
    public GameObject tk2dCam;
    public GameObject BoneOpening;
    public GameObject Point1;
    public GameObject WoundAfterCut;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone = false;
    bool isDragging;
    /// <summary>
    /// Set by onComplete and cleared by OnZoom; while it is true, Update zooms the camera.
    /// </summary>
    bool IsZoom;
    int Zoom = 1;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(IsZoom)
        {
            // The step is per frame, not per second, so zoom speed follows frame rate: at 60 fps
            // ZoomFactor rises by about 0.3 per second.
            tk2dCam.GetComponent<tk2dCamera>().ZoomFactor = tk2dCam.GetComponent<tk2dCamera>().ZoomFactor +0.005f;
            // Scheduled from every zooming frame; the earliest call lands about 2.5 s after
            // onComplete.
            Invoke("OnZoom", 2.5f);
        }
	}
    public void OnZoom()
    {
        IsZoom = false;
        // Loads by build index, so the scene order in the build settings decides where this leads.
        SceneManager.LoadScene(6);
    }
    void OnMouseDown()
    {
        if (!IsDone)
        {
            OpnerPointer2.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Pickup turns the tool to 101.9 degrees; a release or a hit brings it back to 0.
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        if (!IsDone)
        {
            OpnerPointer2.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash(
                "z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.2285f, -3.5628f);
        }
    }
   
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfterCut.GetComponent<BoxCollider>().bounds) && WoundAfterCut.GetComponent<BoxCollider>().enabled)
        {
            OpnerPointer2.SetActive(false);
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            this.gameObject.transform.position = new Vector3(-1.48f, 0.42f, 0f);
            // A time of 0 snaps the rotation to 0 at once.
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
            // Only this scale tween carries the callback, so onComplete runs 0.2 s after the hit.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            // Disabling the collider keeps the hit from repeating, and with isDragging set the
            // drag handler also returns early.
            WoundAfterCut.GetComponent<BoxCollider>().enabled = false;
            IsDone = true;
        }
    }
    public void onComplete()
    {
        WoundAfterCut.SetActive(false);
        BoneOpening.SetActive(true);
        iTween.MoveTo(Point1, iTween.Hash("x", 0.86f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, iTween.Hash("x",-2.11f, "time", 1f, "easetype", iTween.EaseType.linear));
        IsZoom = true;
    }
}
