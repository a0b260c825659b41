/*
 * Runs a pick-and-place task: the picker is dragged onto three items in turn and carries each one
 * to Tray; the third drop ends the task. Child 0 is the empty look and child 1 the holding look,
 * and the enabled state of child 1's collider marks whether an item is held. count records which
 * item was picked last, so it chooses both the tray child shown on drop and the item armed next.
 * OnMouseDown slides Tray in and records the grab offset, and OnMouseUp sends Tray out and snaps
 * the picker home.
 */
using UnityEngine;

public class PickerCleaning : MonoBehaviour
{
    public GameObject LoadingAd;
    public GameObject StarParticles;
    public GameObject IceCubes;
    public GameObject Tray;
    public GameObject PickerStuff1;
    public GameObject PickerStuff2;
    public GameObject PickerStuff3;
    private Vector3 ScreenPoint; //Variables to check the position values
    private Vector3 Offset;
    public bool IsDone;
    /// <summary>
    /// count stays 0 for the first item and is set to 1 and 2 by the second and third; nothing
    /// resets it.
    /// </summary>
    private int count;
    /// <summary>
    /// isDragging is set only after a drop, so a single drag can pick up an item and carry it all
    /// the way to the tray.
    /// </summary>
    private bool isDragging;
    // Use this for initialization
    void Start()
    {
        PickerStuff1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    //Function for mouse click 
    void OnMouseDown()
    {
        // Tray slides in to x -1.78 while the picker is pressed; OnMouseUp and the final drop send
        // it back to x -5.
        iTween.MoveTo(Tray, iTween.Hash("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        isDragging = false;
        iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);//to convert the world space position of gameobject into screen space position
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }
    //Function for release of mouse click 
    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        // This two-argument Vector3 has z 0. Release snaps home even while an item is held, and
        // child 1 with its collider stays on, so the item is still held on the next press.
        gameObject.transform.position = new Vector3(2.03f, -2.89f);
        iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));

        if (!IsDone)
        {
            iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (IsDone)
        {
        }
    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);//to convert the screen space position into world space position
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
        transform.position = CurPosition;
        // Picking up: the item is hidden and its collider disabled so it cannot be picked twice,
        // and child 1's collider is enabled as the held flag.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff1.GetComponent<BoxCollider>().bounds) && PickerStuff1.GetComponent<BoxCollider>().enabled)
        {
             gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff1.SetActive(false);
            PickerStuff1.GetComponent<BoxCollider>().enabled = false;
            gameObject.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
        }
        // Second item, armed by the first drop.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff2.GetComponent<BoxCollider>().bounds) && PickerStuff2.GetComponent<BoxCollider>().enabled)
        {
            
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff2.GetComponent<BoxCollider>().enabled = false;
            PickerStuff2.SetActive(false);
            gameObject.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            // count 1 makes the next drop show tray child 1 and arm the third item.
            count = 1;
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff3.GetComponent<BoxCollider>().bounds) && PickerStuff3.GetComponent<BoxCollider>().enabled)
        {
            
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff3.GetComponent<BoxCollider>().enabled = false;
            PickerStuff3.SetActive(false);
            gameObject.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            count = 2;
        }
        // Dropping needs overlap with Tray and a held item. Worked order: item 1 with count 0
        // shows tray child 0 and arms item 2; item 2 with count 1 shows child 1 and arms item 3;
        // item 3 with count 2 shows child 2 and ends the task.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && gameObject.transform.GetChild(1).GetComponent<BoxCollider>().enabled)
        {

            gameObject.GetComponent<AudioSource>().enabled = false;
            Tray.transform.GetChild(count).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
            if (count == 0)
            {
                PickerStuff2.GetComponent<BoxCollider>().enabled = true;
            }
            if (count == 1)
            {
                PickerStuff3.GetComponent<BoxCollider>().enabled = true;
            }
            // End of the task: stars shown, ice cubes sliding to x 2.22 over 3 seconds, Tray sent
            // out, LoadingAd shown, and the picker itself deactivated.
            if (count == 2)
            {
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                IceCubes.SetActive(true);
                iTween.MoveTo(IceCubes, iTween.Hash("x", 2.22f, "time", 3f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", 0.7f, "easetype", iTween.EaseType.linear));
                LoadingAd.SetActive(true);
            }
            gameObject.GetComponent<BoxCollider>().enabled = true;
            // isDragging blocks further drag moves for this press, and the picker is put back home
            // at once at its empty-look scale of 0.7.
            isDragging = true;
            gameObject.transform.position = new Vector3(2.03f, -2.89f);
            iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
}
