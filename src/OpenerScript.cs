/*
 * One-shot opener step. Dragging the tool onto WoundAfterCut's enabled collider locks it at a
 * fixed spot, starts its sound and slides Picker2 in to x 2.1362. This script never clears IsDone
 * or isDragging after that hit, so later presses, releases and drags change nothing.
 */
using UnityEngine;

public class OpenerScript : MonoBehaviour {
    public GameObject OpenerPointer;
    public GameObject Picker2;
    public GameObject WoundAfterCut;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone = false;
    bool isDragging;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Pickup shows OpenerPointer, enlarges the tool to scale 1 and stores Offset for the drag; the
    /// tool is not rotated.
    /// </summary>
    void OnMouseDown()
    {
        if (!IsDone)
        {
            OpenerPointer.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        if (!IsDone)
        {
            OpenerPointer.SetActive(false);
            // Rest spot for a release without a hit; the two-argument Vector3 gives z 0.
            this.gameObject.transform.position = new Vector3(2.2285f, -3.7023f);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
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
        // WoundAfterCut's collider stays enabled after the hit, so the lock comes from isDragging
        // alone.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfterCut.GetComponent<BoxCollider>().bounds) && WoundAfterCut.GetComponent<BoxCollider>().enabled)
        {
            OpenerPointer.SetActive(false);
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            this.gameObject.transform.position = new Vector3(0.21f, 0.538f, 0f);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            Picker2.SetActive(true);
            iTween.MoveTo(Picker2, iTween.Hash("x",2.1362f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            IsDone = true;
        }
    }
}
