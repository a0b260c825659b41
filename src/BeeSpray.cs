/*
 * Runs a drag-and-drop spray tool that must be dropped onto each of three bees. Pressing enlarges
 * and tilts the tool and shows its first child. Dragging moves it with the cursor and tests its
 * box collider against each bee's enabled collider. A hit pins the tool in place, locks it with
 * IsDone and isDragging, stops that bee's Animator and calls the matching completion method three
 * seconds later by name. Each completion swaps the bee's mesh for its first child, disables the
 * bee's collider, resets the tool and counts the bee, and the third count hides the tool and
 * brings in the star particles, picker, bottle and cotton.
 */
using UnityEngine;

public class BeeSpray : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject Cotton;
    public GameObject picker;
    public GameObject DetolBottel;
    public GameObject Bee1,Bee2,Bee3;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    /// <summary>
    /// Number of finished bees. Each completion method adds one and compares the result with 3 to
    /// end the step. Because it is public, Unity also shows it in the Inspector.
    /// </summary>
    public int count;
    /// <summary>
    /// Set when a bee is hit, so that OnMouseDown and OnMouseUp stop animating and moving the tool
    /// while the three-second timer runs.
    /// </summary>
    bool IsDone;
    /// <summary>
    /// Set together with IsDone. While it is true, OnMouseDrag does nothing, so the tool can
    /// neither move nor hit another bee until a completion method clears it.
    /// </summary>
    bool isDragging;

    void Start()
    {
        // Slides the tool to x = 2.32 over 0.7 s, the same x as the rest position used on release
        // and after each completion.
        iTween.MoveTo(gameObject, iTween.Hash("x", 2.32f, "time", 0.7f, "easetype", iTween.EaseType.linear));
       
    }

    // Update is called once per frame
    void Update()
    {
        if (count ==3)
        {

        }
    }

    void OnMouseDown()
    {
        if (IsDone == false)
        {
            // Shows the tool's first child while it is held. OnMouseUp and the completion methods
            // hide it again.
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 45f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset is the gap between the tool and the world point under the cursor at the
            // moment of the press. OnMouseDrag adds it back each frame, so the tool keeps its grab
            // point instead of jumping its origin to the cursor.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        if (IsDone == false)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            // Snaps straight back to the rest position (2.32, -3.2), while the scale and rotation
            // tweens above play out over 0.5 s.
            gameObject.transform.position = new Vector3(2.32f, -3.2f, 0f);
        }
    }
    void OnMouseDrag()
    {
        if (isDragging == true)
        {
        }
        else
        {

            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
            transform.position = curPosition;
            // Overlap alone is not enough, because the bee's collider must still be enabled. A
            // completion method disables it, so a treated bee cannot be counted again.
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee1.GetComponent<BoxCollider>().bounds))
            {
                if (Bee1.GetComponent<BoxCollider>().enabled == true)
                {
                    IsDone = true;
                    isDragging = true;
                    // Pins the tool at (1.05, 0.84) for the three-second spray. The same spot is
                    // used for all three bees.
                    gameObject.transform.position = new Vector3(1.05f, 0.84f, 0f);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    Bee1.GetComponent<Animator>().enabled = false;
                    // Invoke looks the method up by its string name, so renaming OnComplete breaks
                    // this call without a compile error.
                    Invoke("OnComplete", 3.0f);
                }
               
            }
            // The three bee checks are separate ifs, not else-ifs, so each is still tested after
            // an earlier one has matched in the same frame.
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee2.GetComponent<BoxCollider>().bounds))
            {
                if (Bee2.GetComponent<BoxCollider>().enabled == true)
                {
                    IsDone = true;
                    isDragging = true;
                    gameObject.transform.position = new Vector3(1.05f, 0.84f, 0f);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    Bee2.GetComponent<Animator>().enabled = false;
                    Invoke("OnComplete1", 3.0f);
                }
            }
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee3.GetComponent<BoxCollider>().bounds))
            {
                if (Bee3.GetComponent<BoxCollider>().enabled == true)
                {
                    IsDone = true;
                    isDragging = true;
                    gameObject.transform.position = new Vector3(1.05f, 0.84f, 0f);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    Bee3.GetComponent<Animator>().enabled = false;
                    Invoke("OnComplete2", 3.0f);
                }

            }

        }
    }
    public void OnComplete()
    {
        // Completion for Bee1. It hides the spray child, eases the tool back to 0.7 scale with no
        // tilt, and replaces the bee's mesh with the bee's first child.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Debug.Log("Hi");
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Bee1.GetComponent<MeshRenderer>().enabled = false;
        Bee1.transform.GetChild(0).gameObject.SetActive(true);
       
        gameObject.transform.position = new Vector3(2.32f, -3.2f, 0f);
        isDragging = false;
        // Clearing both flags turns dragging and the press and release animations back on for the
        // next bee.
        IsDone = false;
        // Disabling the collider makes the enabled check in OnMouseDrag reject this bee from now
        // on.
        Bee1.GetComponent<BoxCollider>().enabled = false;
        count = count + 1;
        // Example: bees finished in any order take count from 0 to 1, 2 and then 3. Only the
        // completion that reaches 3 runs this block, whichever bee it belongs to.
        if (count == 3)
        {
            Debug.Log("Hi4");
            // The tool switches itself off, and the next tools are switched on and slid in along
            // x: the picker to 2.32 over 0.7 s, the bottle to 1.88 and the cotton to 1.52 over 0.5
            // s.
            gameObject.SetActive(false);
            StarParticles.SetActive(true);
            picker.SetActive(true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.32f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive(true);
            iTween.MoveTo(DetolBottel, iTween.Hash("x", 1.88f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Cotton.SetActive(true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 1.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    public void OnComplete1()
    {
        Debug.Log("Hi2");
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        // Same sequence as OnComplete, applied to Bee2.
        Bee2.GetComponent<MeshRenderer>().enabled = false;
        Bee2.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.position = new Vector3(2.32f, -3.2f, 0f);
        isDragging = false;
        IsDone = false;
        Bee2.GetComponent<BoxCollider>().enabled = false;
        count = count + 1;
        if (count == 3)
        {
            Debug.Log("Hi4");
            gameObject.SetActive(false);
            StarParticles.SetActive(true);
            picker.SetActive(true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.32f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive(true);
            iTween.MoveTo(DetolBottel, iTween.Hash("x", 1.88f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Cotton.SetActive(true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 1.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    public void OnComplete2()
    {
        Debug.Log("Hi3");
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        // Same sequence as OnComplete, applied to Bee3. All three methods share count, so the step
        // ends after any three completions.
        Bee3.GetComponent<MeshRenderer>().enabled = false;
        Bee3.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.position = new Vector3(2.32f, -3.2f, 0f);
        isDragging = false;
        IsDone = false;
        Bee3.GetComponent<BoxCollider>().enabled = false;
        count = count + 1;
        if (count == 3)
        {
            Debug.Log("Hi4");
            gameObject.SetActive(false);
            StarParticles.SetActive(true);
            picker.SetActive(true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.32f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive(true);
            iTween.MoveTo(DetolBottel, iTween.Hash("x", 1.88f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Cotton.SetActive(true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 1.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

}
