/*
 * Runs the stitching step. The needle is dragged onto the WoundS child at index count, and each
 * hit snaps it to a row start and slides it across with sound. onComplete hides the stitched
 * child, shows the next one and enables its collider, so stitches advance one at a time. Counts 0
 * to 4 chain onComplete. Count 5 chains onCompleteLast instead, which hides the needle and slides
 * Bandage in. Each accepted press also turns CloseWound off and WoundS on.
 */
using UnityEngine;

public class NeedelScript : MonoBehaviour {
    public GameObject StarParticles;
    public GameObject Bandage;
    public GameObject NeedelPoint;
   public  GameObject WoundS;
   public  GameObject CloseWound;
    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// Index of the WoundS child being stitched. OnMouseDrag has branches for 0 to 5, and
    /// onCompleteLast raises count to 6 and activates that child, so WoundS needs at least seven
    /// children for the last step to run.
    /// </summary>
    public int count = 0;
    bool IsDone = false;
    bool isDragging;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Pickup shows NeedelPoint, swaps CloseWound for WoundS, enlarges the needle and rotates it to
    /// 90 degrees. It also stores Offset so dragging keeps the grab point.
    /// </summary>
    void OnMouseDown()
    {
        if (!IsDone)
        {
            NeedelPoint.SetActive(true);
            CloseWound.SetActive(false);
            WoundS.SetActive(true);
            IsDone = false;
            isDragging = false;
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 90f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    /// <summary>
    /// A release without a hit hides the hint and returns the needle to (2.03, -3.53) at scale 0.8
    /// and 30 degrees. onComplete uses the same spot but 0 degrees.
    /// </summary>
    void OnMouseUp()
    {
        if (!IsDone)
        {
            NeedelPoint.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash(
                "z", 30f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.03f, -3.53f, 0f);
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
        // Only the child at index count is tested, and only while its collider is enabled, so the
        // order of stitches is fixed by child order.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds) && WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            // Turning off the collider keeps this child from being hit again while the needle
            // still overlaps it during the slide.
            WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled = false;
            // Each branch moves NeedelPoint to the next stitch and hides it until the next press,
            // then snaps the needle to this stitch's start and slides it in local x over one
            // second. Example: count 0 puts the hint at y 0.7 and starts the needle at (1.09,
            // 1.09), sliding to local x 0.76.
            if (count == 0)
            {
                NeedelPoint.transform.position = new Vector3(0.05f, 0.7f, 0f);
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.09f, 1.09f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.76f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            if (count == 1)
            {
                NeedelPoint.transform.position = new Vector3(0.04f, 0.16f, 0f);
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.15f, 0.61f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.86f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            if (count == 2)
            {
                NeedelPoint.transform.position = new Vector3(0.10f, -0.38f, 0f);
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.26f, 0.0699f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.9599f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            if (count == 3)
            {
                NeedelPoint.transform.position = new Vector3(0.13f, -0.88f, 0f);
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.29f, -0.4299f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.98f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            if (count == 4)
            {
                NeedelPoint.transform.position = new Vector3(0.19f, -1.38f, 0f);
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.31f, -0.98f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.99f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            // Last stitch: NeedelPoint is not moved because no stitch follows, and the slide ends
            // in onCompleteLast.
            if (count == 5)
            {             
                NeedelPoint.SetActive(false);
                this.gameObject.transform.position = new Vector3(1.31f, -1.50f, 0f);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.05f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onCompleteLast", "oncompletetarget", this.gameObject));
            }
        }
    }
    /// <summary>
    /// Ends one stitch. The order matters: the old child is hidden before count rises, and the new
    /// child is shown and armed after. Example: with count 1, child 1 is hidden, count becomes 2,
    /// then child 2 is shown with its collider on. Clearing IsDone lets the next press through.
    /// </summary>
    public void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        WoundS.transform.GetChild(count).gameObject.SetActive(false);
        count = count + 1;
        WoundS.transform.GetChild(count).gameObject.SetActive(true);
        WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        this.gameObject.transform.position = new Vector3(2.03f, -3.53f, 0f);
        IsDone = false;
    }
    /// <summary>
    /// Ends the sequence. Like onComplete, it hides child 5 and shows child 6, but it leaves that
    /// child's collider as it is. It then shows StarParticles, deactivates the needle and moves
    /// Bandage to x 2.4.
    /// </summary>
    public void onCompleteLast()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        WoundS.transform.GetChild(count).gameObject.SetActive(false);
        count = count + 1;
        WoundS.transform.GetChild(count).gameObject.SetActive(true);
        StarParticles.SetActive(true);
        this.gameObject.SetActive(false);
        Bandage.SetActive(true);
        iTween.MoveTo(Bandage, iTween.Hash("x", 2.4f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }
}
