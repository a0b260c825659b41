/*
 * Runs a rubbing task: the object is dragged over three wounds in turn, and while its child 0
 * collider overlaps the armed wound, each drag call fades that wound and fills the Pbar bar. When
 * the bar is full, the wound is removed, the next one is armed and the object snaps home; after
 * the third wound, Tube is brought in. Start empties the bar and arms Wound1. OnMouseDown shows
 * the pointer, bar and hit child, and OnMouseUp hides them again unless a wound was just finished.
 */
using UnityEngine;

public class LazerScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject WoundPointer;
    public GameObject Tube;
    public GameObject Pbar;
    public GameObject Wound1;
    public GameObject Wound2;
    public GameObject Wound3;
    private Vector3 ScreenPoint; //Variables to check the position values
    private Vector3 Offset;
    /// <summary>
    /// Here IsDone is set only when a wound is finished, and every press clears it, since
    /// OnMouseDown has no IsDone guard.
    /// </summary>
    private bool IsDone; //IsDone is set to true after a true collision between draggable and target object
    /// <summary>
    /// isDragging stops drag updates for the rest of a press once a wound is finished.
    /// </summary>
    private bool isDragging;
    // Use this for initialization
    void Start()
    {
        Wound1.GetComponent<BoxCollider>().enabled = true;
        // Pbar child 0 is the fill; its local y scale runs from 0 (empty) up to about 1 (full).
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update ()
    {

	}
    //Function for mouse click
    void OnMouseDown()
    {
        WoundPointer.SetActive(true);
        // Child 0 carries the collider tested against the wounds, so it is active only while the
        // object is pressed.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Pbar.SetActive(true);
        // Every press clears both flags, so dragging works again even right after a wound was
        // finished.
        IsDone = false;
        isDragging = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);//to convert the world space position of gameobject into screen space position
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }
    //Function for release of mouse click
    void OnMouseUp()
    {
        if (!IsDone)
        {
            WoundPointer.SetActive(false);
            // Hiding the bar does not reset its scale, so progress on a wound carries over to the
            // next press.
            Pbar.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(3.58f, -6.592f, 0f);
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
        // The check runs once per drag call, so the fill rate depends on the frame rate, not on
        // how far the mouse moves.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Wound1.GetComponent<BoxCollider>().bounds) && Wound1.GetComponent<BoxCollider>().enabled)
        {
            WoundPointer.SetActive(false);
            // Each call sets RGB to white and takes 0.005 from the wound's current alpha.
            Wound1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Wound1.GetComponent<tk2dSprite>().color.a - 0.005f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);
            // The test adds 0.005 to the already raised y, so it fires once y reaches 0.995. From
            // empty that takes about 199 overlapping calls, during which alpha also drops by about
            // 0.995.
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1) //If progress bar is complete
            {
                // The pointer is moved to the next wound while hidden, ready for the next press.
                WoundPointer.transform.position = new Vector3(-2.0156f, 1.05975f, 0f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                Pbar.SetActive(false);
                Wound1.GetComponent<BoxCollider>().enabled = false;
                Wound1.SetActive(false);
                Wound2.GetComponent<BoxCollider>().enabled = true;
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(3.58f, -6.592f,0f);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                // Setting both flags makes OnMouseUp skip its reset, since everything was already
                // reset here, and ignores the rest of this drag.
                IsDone = true; //to check if draggable object is in correct position
                isDragging = true;
            }
        }
        // Same fill logic for Wound2, which is armed only after Wound1 finishes.
        if (gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wound2.GetComponent<BoxCollider>().bounds) && Wound2.GetComponent<BoxCollider>().enabled)
        {
            WoundPointer.SetActive(false);
            Wound2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Wound2.GetComponent<tk2dSprite>().color.a - 0.005f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
            {
                WoundPointer.transform.position = new Vector3(-1.7169f, -2.3349f, 0f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                Pbar.SetActive(false);
                Wound2.GetComponent<BoxCollider>().enabled = false;
                Wound2.SetActive(false);
                Wound3.GetComponent<BoxCollider>().enabled = true;
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(3.58f, -6.592f, 0f);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                IsDone = true; 
                isDragging = true;
            }
        }
        // Last wound: on completion Tube is shown and slides to x 2.1712 in 0.7 seconds, and no
        // next wound is armed.
        if (gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wound3.GetComponent<BoxCollider>().bounds) && Wound3.GetComponent<BoxCollider>().enabled)
        {
            WoundPointer.SetActive(false);
            Wound3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Wound3.GetComponent<tk2dSprite>().color.a - 0.005f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
            {
                WoundPointer.transform.position = new Vector3(0.52f, -1.21f, 0f);
                gameObject.SetActive(false);
                Pbar.SetActive(false);
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                Wound3.GetComponent<BoxCollider>().enabled = false;
                Wound3.SetActive(false);
                IsDone = true;
                isDragging = true;
                Tube.SetActive(true);
                iTween.MoveTo(Tube, iTween.Hash("x", 2.1712f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            }
        }
    }


}
