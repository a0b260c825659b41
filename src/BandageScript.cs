/*
 * Runs a drag-to-bandage step. The player picks up this tool and drags it, and when its box
 * collider overlaps the current child of Bandages while that child's collider is enabled, the tool
 * snaps to a fixed start point and slides across as the child's y scale grows to wrap the wound.
 * count picks the child. When a slide ends, iTween calls onComplete, which advances count, arms
 * the next child and sends the tool back to its tray spot. For count 4 no callback is chained;
 * OnComplete runs two seconds later and shows the final scene. IsDone locks out presses and
 * releases while a wrap plays.
 */
using UnityEngine;
using UnityEngine.UI;
public class BandageScript : MonoBehaviour {
    public GameObject StarParticles;
    public GameObject BalloonParticles;
    public GameObject BandagePoint;
    public GameObject FinalScene;
    public GameObject Bandages;
    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// Index of the Bandages child being wrapped. It starts at 0 and onComplete raises it by one
    /// after each wrap. The hard-coded positions for counts 0 to 4 step downward in y, so child
    /// order in the hierarchy decides which strip each position serves.
    /// </summary>
    public int count = 0;
    /// <summary>
    /// True while a wrap animation runs; OnMouseDown and OnMouseUp do nothing while it is set, and
    /// onComplete clears it.
    /// </summary>
    bool IsDone = false;
    /// <summary>
    /// Set on a hit so that later drag events in the same gesture skip the follow-the-pointer code;
    /// the next accepted OnMouseDown clears it.
    /// </summary>
    bool isDragging;
    // Use this for initialization
    void Start () {
       // Enables the parent that holds all bandage strips; each strip's own active state and
       // collider are still switched by onComplete.
       Bandages.SetActive(true); 
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Pickup shows BandagePoint as the target hint, enlarges the tool and turns it to 90 degrees.
    /// It also records Offset so the tool does not jump to the cursor when dragging starts.
    /// </summary>
    void OnMouseDown()
    {
        if (!IsDone)
        {
            IsDone = false;
            isDragging = false;
            BandagePoint.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 90f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            // Offset is the world-space gap between the object and the pointer. Example: object at
            // x 2.4 and pointer mapping to x 2.0 give Offset x 0.4, which OnMouseDrag adds back on
            // every event.
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    /// <summary>
    /// A release without a hit returns the tool to (2.4, -3.133), the same spot onComplete uses,
    /// and undoes the pickup scale and rotation. After a hit, IsDone makes the release do nothing
    /// so the tween can finish.
    /// </summary>
    void OnMouseUp()
    {
        if (!IsDone)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash(
                "z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.4f, -3.133f, 0f);
        }
    }
   
    /// <summary>
    /// Moves the object with the pointer, then tests its BoxCollider bounds against the current
    /// strip's collider. A strip counts only while its collider is enabled, so one strip cannot be
    /// hit twice.
    /// </summary>
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // Both bounds are world-space axis-aligned boxes, so the overlap is checked on all three
        // axes, including z.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds) && Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled)
        {
            // The AudioSource is switched on here and switched off again in onComplete or
            // OnComplete.
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            // Disabling the strip's collider keeps the hit test false for this strip even while
            // the tool still overlaps it during the slide.
            Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled = false;
            // Counts 0 to 3 follow one pattern. BandagePoint moves to the y where the next branch
            // starts the tool (0.317 here, which count 1 uses) and is hidden. The tool snaps to
            // this row's left end and slides in local x for two seconds while the strip's y scale
            // grows.
            if (count == 0)
            {
                BandagePoint.transform.position = new Vector3(-1.9f, 0.317f, 0f);
                BandagePoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(-1.609f, 1.167f, 0f);
                // With "islocal" true, the x target is relative to the parent; "oncompletetarget"
                // sends onComplete to this object when the two seconds end.
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 2.12f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
                iTween.ScaleTo(Bandages.transform.GetChild(count).gameObject, iTween.Hash("y", 1.11f, "time", 2f, "easetype", iTween.EaseType.linear
               ));
            }
            if (count == 1)
            {
                BandagePoint.transform.position = new Vector3(-1.9f, -0.483f, 0f);
                BandagePoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(-1.56f, 0.317f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 2.12f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
                iTween.ScaleTo(Bandages.transform.GetChild(count).gameObject, iTween.Hash("y", 1.09f, "time", 2f, "easetype", iTween.EaseType.linear
               ));
            }
            if (count == 2)
            {
                BandagePoint.transform.position = new Vector3(-1.9f, -1.293f, 0f);
                BandagePoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(-1.56f, -0.483f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 2f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
                iTween.ScaleTo(Bandages.transform.GetChild(count).gameObject, iTween.Hash("y", 1.03f, "time", 2f, "easetype", iTween.EaseType.linear
               ));
            }
            if (count == 3)
            {
                BandagePoint.transform.position = new Vector3(-1.9f, -2.123f, 0f);
                BandagePoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(-1.53f, -1.293f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.45f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
                iTween.ScaleTo(Bandages.transform.GetChild(count).gameObject, iTween.Hash("y", 0.99f, "time", 2f, "easetype", iTween.EaseType.linear
               ));
            }
            // Last strip: BandagePoint is only hidden and the slide chains no callback. Invoke
            // calls OnComplete (capital O) after 2 seconds, the same length as the tweens, so
            // count does not advance and no further strip is enabled.
            if (count == 4)
            {
                BandagePoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(-1.9f, -2.123f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.28f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));
                iTween.ScaleTo(Bandages.transform.GetChild(count).gameObject, iTween.Hash("y", 0.93f, "time", 2f, "easetype", iTween.EaseType.linear
             ));
                Invoke("OnComplete", 2f);
            }
        }
    }
    /// <summary>
    /// Finishes one wrap. It silences the sound, clears IsDone, advances count, then shows the next
    /// strip and enables its collider, which OnMouseDrag requires before it accepts a hit. Example:
    /// after the first wrap count goes from 0 to 1, so child 1 becomes the target. The tool then
    /// returns to its tray spot with the same scale and angle as OnMouseUp.
    /// </summary>
    public void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
       
        count = count + 1;
        Bandages.transform.GetChild(count).gameObject.SetActive(true);
        Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        this.gameObject.transform.position = new Vector3(2.4f, -3.133f, 0f);
    }
    /// <summary>
    /// Ends bandaging: stops the sound, hides the tool, and shows StarParticles, FinalScene and
    /// BalloonParticles.
    /// </summary>
    public void OnComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(true);
        this.gameObject.SetActive(false);
        FinalScene.SetActive(true);
        BalloonParticles.SetActive(true);
    }
}
