/*
 * Drag-to-target behaviour for the mask. A press enlarges it and shows MaskDot, a drag moves it
 * with the pointer, and a release shrinks it and snaps it back to its resting spot. Once its box
 * collider overlaps MaskDot's, it locks at a fixed position and swaps the face objects. It also
 * stops the blink animator, slides in Cotton, detolBottel and Picker, and shows the particles.
 * IsDone and isDragging then stay true, so later presses and drags do nothing, and a release only
 * hides MaskDot.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskScript : MonoBehaviour
{
    public GameObject EyeBro;
    public GameObject Eyeblink;
    public GameObject NormalLip;
    public GameObject StarParticles;
    public GameObject MaskDot;
    Vector3 ScreenPoint;
    Vector3 Offset;
    public GameObject Cotton;
    public GameObject detolBottel;
    public GameObject Picker;
    /// <summary>
    /// IsDone stops the press and release handling, and isDragging stops the drag handling. Both
    /// are set only when the overlap succeeds, and nothing in this class clears them.
    /// </summary>
    bool IsDone;
    bool isDragging = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown()
    {
        if (IsDone)
        {
            return;
        }

        MaskDot.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Offset keeps the grab point under the cursor. With the object at x=1 and the pointer at
        // world x=0.8, Offset is 0.2, so the drag keeps the object 0.2 to the right of the
        // pointer.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
        
    }

    void OnMouseUp()
    {
        // MaskDot is hidden before the IsDone check, so it is hidden on every release, even after
        // completion.
        MaskDot.SetActive(false);
        if (IsDone)
        { 
            return;
        }
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", .5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(-0.0028f, -6.7039f, 0);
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

        // Position is updated first, so the overlap test uses the spot the pointer has just moved
        // the mask to.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(MaskDot.GetComponent<BoxCollider>().bounds))
        {

            Eyeblink.GetComponent<Animator>().enabled=false;
            EyeBro.SetActive(true);
            NormalLip.SetActive(false);
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(0.05f, -1.83f, 0);
            MaskDot.SetActive(false);
            Cotton.SetActive(true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
            detolBottel.SetActive(true);
            iTween.MoveTo(detolBottel, iTween.Hash("x", -2.2f, "time", .5f, "easetype", iTween.EaseType.linear));
            Picker.SetActive(true);
            iTween.MoveTo(Picker, iTween.Hash("x", 2.21f, "time", .5f, "easetype", iTween.EaseType.linear));
            StarParticles.SetActive(true);
        }

    }



}
