/*
 * Runs a drag-and-drop sequence in which the held object must be dropped onto three injection
 * points in turn. OnMouseDown grows and tilts the object and records the grab offset. OnMouseDrag
 * moves it with the mouse, and when it overlaps a point whose collider is enabled, it snaps the
 * object into place and starts a two-second iTween animation. The callback named in that animation
 * arms the next point and sends the object back, and after the third point the Lazer object is
 * brought in. IsDone and isDragging are shared by all the mouse handlers to lock input while an
 * animation runs.
 */
using UnityEngine;

public class InjectionCleaningScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject InjectionPointer;
    public GameObject Lazer;
    public GameObject InjectionPoint1;
    public GameObject InjectionPoint2;
    public GameObject InjectionPoint3;
    private Vector3 ScreenPoint; //Variables to check the position values
    /// <summary>
    /// Offset is the object's position minus the mouse's world position at press time; adding it
    /// back in OnMouseDrag keeps the grab point under the cursor instead of jumping the object's
    /// centre onto it.
    /// </summary>
    private Vector3 Offset;
    /// <summary>
    /// IsDone stops a press, and OnMouseUp's snap back, while a completed hit is playing out.
    /// </summary>
    private bool IsDone; //IsDone is set to true after a true collision between draggable and target object
    /// <summary>
    /// isDragging makes OnMouseDrag ignore further calls once a hit has been registered during the
    /// current press; only OnMouseDown clears it.
    /// </summary>
    private bool isDragging;
    // Use this for initialization
    void Start()
    {
        // Only the first point is armed here; onComplete and onComplete1 each arm the following
        // point, so the targets are taken one at a time.
        InjectionPoint1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update ()
    {

	}
    // Function for mouse click 
    void OnMouseDown()
    {
        // A press while an injection plays is ignored. onComplete and onComplete1 clear IsDone when
        // it has finished, and every later press clears isDragging, so the next drag is handled.
        if (IsDone)
        {
            return;
        }
        InjectionPointer.SetActive(true);
        isDragging = false;
        // Pressed look: scale 0.8 and z rotation -128.6 over half a second. OnMouseUp and the
        // onComplete callbacks return it to 0.7 and -101.9.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -128.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);//to convert the world space position of gameobject into screen space position
        // Both conversions use screen z 0, so the z part of Offset holds the object's depth and
        // dragging keeps it. Example: with the object at x 2 and the mouse at world x 2.3, Offset
        // x is -0.3, so moving the mouse to x 1.3 puts the object at x 1.0.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }
    //Function for release of mouse click
    void OnMouseUp()
    {
        if (!IsDone)
        {
            InjectionPointer.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // This rest x of 2 is the same x that onComplete and onComplete1 slide the object back
            // to.
            gameObject.transform.position = new Vector3(2f,-3.92f,0f);
        }
    }
    // Function is for dragging
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);//to convert the screen space position into world space position
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
        transform.position = CurPosition;
        // All three checks run on every drag call; the enabled-collider test is what picks the
        // current target. Bounds are world-space axis-aligned boxes, so the tilted object's box is
        // wider than its sprite.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint1.GetComponent<BoxCollider>().bounds) && InjectionPoint1.GetComponent<BoxCollider>().enabled)
        {
            IsDone = true; //to check if draggable object is in correct position
            // Setting isDragging stops later drag frames from pulling the object off its snapped
            // position while the animation plays.
            isDragging = true;
            gameObject.GetComponent<AudioSource>().enabled = true;
            // The pointer is moved to the next point now, while hidden, so the next OnMouseDown
            // shows it in the right place.
            InjectionPointer.transform.position = new Vector3(-1.44f, 1.25f, 0f);
            InjectionPointer.SetActive(false);
            gameObject.transform.position = new Vector3(1.08f, -0.51f, 0f);
            // Three tweens run for the same two seconds: the point shrinks away, child 2 moves up
            // in local space, and child 1's y scale goes to -0.84.
            iTween.ScaleTo(InjectionPoint1, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 1.15f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));
            // Only this tween carries a callback. iTween calls onComplete on this object by name,
            // so renaming that method breaks the chain without a compile error.
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", -0.84f, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint2.GetComponent<BoxCollider>().bounds) && InjectionPoint2.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true; //to check if draggable object is in correct position
            isDragging = true;
            InjectionPointer.transform.position = new Vector3(-1.14f, -2.99f, 0f);
            InjectionPointer.SetActive(false);
            gameObject.transform.position = new Vector3(-1.06f, 0.8799f, 0f);
            iTween.ScaleTo(InjectionPoint2, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 1.15f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));
            // Its callback, onComplete1, moves the target from point 2 to point 3.
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", -0.84f, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete1", "oncompletetarget", gameObject));
        }
        // There is no pointer move for the third point, because onComplete2 ends the sequence.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint3.GetComponent<BoxCollider>().bounds) && InjectionPoint3.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true; //to check if draggable object is in correct position
            isDragging = true;
            InjectionPointer.SetActive(false);
            gameObject.transform.position = new Vector3(-0.6999f, -3.53f, 0f);
            iTween.ScaleTo(InjectionPoint3, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 1.15f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", -0.84f, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete2", "oncompletetarget", gameObject));
        }
    }
    public void onComplete()
    {
        // Clearing IsDone here reopens OnMouseDown and OnMouseUp for the next point.
        IsDone = false;
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Disarming point 1 and arming point 2 in the same step leaves exactly one target live for
        // the next drag.
        InjectionPoint1.GetComponent<BoxCollider>().enabled = false;
        InjectionPoint2.GetComponent<BoxCollider>().enabled = true;
        // Zero-time tweens put child 2 back at local y 0.41 and child 1's y scale back to 0,
        // undoing the hit animation at once.
        iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 0.41f, "time", 0f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
        InjectionPoint1.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The object is placed off to the right at x 5 and slides to x 2 over half a second.
        gameObject.transform.position = new Vector3(5f, -3.92f, 0f);
        iTween.MoveTo(gameObject, iTween.Hash("x", 2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
    /// <summary>
    /// Same reset as onComplete, but it moves the target from point 2 to point 3.
    /// </summary>
    public void onComplete1()
    {
        IsDone = false;
        gameObject.GetComponent<AudioSource>().enabled = false;
        InjectionPoint2.GetComponent<BoxCollider>().enabled = false;
        InjectionPoint3.GetComponent<BoxCollider>().enabled = true;
        iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 0.41f, "time", 0f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
        InjectionPoint2.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(5f, -3.92f, 0f);
        iTween.MoveTo(gameObject, iTween.Hash("x", 2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
    
    public void onComplete2()
    {
        // Finishes the sequence: sound off, stars shown, this object and the third point
        // deactivated, and Lazer shown and slid to x 3.5842 over 0.7 seconds.
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
        InjectionPoint3.SetActive(false);
        Lazer.SetActive(true);
        iTween.MoveTo(Lazer, iTween.Hash("x", 3.5842f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }

}
