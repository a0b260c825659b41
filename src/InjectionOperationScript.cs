/*
 * Handles the injection step. The syringe is dragged until its box collider meets
 * InjectionPoint's; it then snaps to a fixed spot while two of its children tween. When the scale
 * tween ends, onComplete shows stars, slides the syringe off to the left and brings in Scalpel for
 * the next step. After the hit, IsDone locks out presses and releases and isDragging stops the
 * drag handler from moving the syringe.
 */
using UnityEngine;

public class InjectionOperationScript : MonoBehaviour {
    public GameObject StarParticles;
    public GameObject Scalpel;
    public GameObject InjectionPoint;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone = false;
    bool isDragging;
    // Use this for initialization
    void Start () {
        // Armed at start because OnMouseDrag accepts a hit only while this collider is enabled;
        // this script never disables it again.
        InjectionPoint.GetComponent<BoxCollider>().enabled = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// A press while the injection plays is ignored; onComplete then slides the syringe away.
    /// </summary>
    void OnMouseDown()
    {
        if (IsDone)
        {
            return;
        }
        InjectionPoint.SetActive(true);
        isDragging = false;
        iTween.ScaleTo(this.gameObject, iTween.Hash(
                      "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", -128.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        // Offset keeps the grab point under the pointer; OnMouseDrag adds it to the pointer's
        // world position.
        Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    /// <summary>
    /// A release without a hit hides the target, shrinks the syringe to 0.7 and tilts it back to
    /// -101.9 degrees at its rest spot (2, -3.92).
    /// </summary>
    void OnMouseUp()
    {
        if (!IsDone)
        {
            InjectionPoint.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                      "x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2f, -3.92f, 0);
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
        // Overlap is checked on every drag event right after the move, so the first event on which
        // the boxes touch starts the injection.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint.GetComponent<BoxCollider>().bounds) && InjectionPoint.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            InjectionPoint.SetActive(false);
            IsDone = true;
            isDragging = true;
            // The two-argument Vector3 sets z to 0.
            this.gameObject.transform.position = new Vector3(-0.01f, -0.04f);
            // Child 2 moves in local space to (0, 0.43) and child 1 squashes in y to 0.03, both
            // over one second. Only the scale tween carries the onComplete callback.
            iTween.MoveTo(this.gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 0.43, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(this.gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0.03, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));          
        }
    }
    /// <summary>
    /// Runs once, when child 1's scale tween ends. Without "islocal", the syringe moves to world x
    /// -7 over 0.7 s while Scalpel is shown and moved to x 2.27.
    /// </summary>
    public void onComplete()
    {
        StarParticles.SetActive(true);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        Scalpel.SetActive(true);
        iTween.MoveTo(Scalpel, iTween.Hash("x", 2.27f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }
}
