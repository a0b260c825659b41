/*
 * Draggable picker that takes BonePiece1, BonePiece2 and BonePiece3 in fixed order and drops each
 * one into Tray. Start slides it in and arms only BonePiece1's collider. A pickup needs an armed
 * piece collider; it swaps the tool's two child visuals, disarms and hides that piece, and arms
 * the tray. A tray drop shows the tray child chosen by count, restores the empty visual and arms
 * the next piece. After the third drop the tool hides itself, Tube slides in and the tray slides
 * away.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickerScriptBone : MonoBehaviour {

    public GameObject StarParticles;
    public GameObject BonePointer;
    public GameObject Tube;
    public GameObject Tray;
    Vector3 ScreenPoint;
    Vector3 Offset;
    public GameObject BonePiece1;
    public GameObject BonePiece2;
    public GameObject BonePiece3;
    /// <summary>
    /// count records the last piece picked up: it stays 0 for BonePiece1 and becomes 1 for
    /// BonePiece2 and 2 for BonePiece3. The tray drop uses it to choose which tray child to show
    /// and which piece to arm next.
    /// </summary>
    public int count;
    bool IsDone;
    bool isDragging = false;

    // Use this for initialization
    void Start()
    {

        DMAD.Instance.LogScreen("BoneScene Loaded");


        iTween.MoveTo(gameObject, iTween.Hash("x", 0.07, "time", .7f, "easetype", iTween.EaseType.linear));
        BonePiece1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        if (IsDone)
        {
            return;
        }
        BonePointer.SetActive(true);
        isDragging = false;
        // The tray slides on screen while the tool is held, and OnMouseUp slides it back off.
        iTween.MoveTo(Tray, iTween.Hash("x", -1.7048f, "time", .7f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", .5f, "easetype", iTween.EaseType.linear));

        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }

    void OnMouseUp()
    {

        if (!IsDone)
        {
            BonePointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", .7f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
            // This resting position is the same one the tool snaps to after a tray drop.
            gameObject.transform.position = new Vector3(0.76f, -4.12f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", .5f, "easetype", iTween.EaseType.linear));
        }

        if (IsDone)
        {
            return;
        }



    }


    void OnMouseDrag()
    {

        // Set after a tray drop, so the rest of that drag is ignored; OnMouseDown clears it on the
        // next press.
        if (isDragging)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;

        // The enabled check limits pickup to the armed piece. For example, dragging over
        // BonePiece2 before BonePiece1 has been dropped does nothing, because BonePiece2's
        // collider is still disabled.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece1.GetComponent<BoxCollider>().bounds) && BonePiece1.GetComponent<BoxCollider>().enabled)
        {
            // Enabling the AudioSource starts its clip when the source is set to play on awake;
            // the tray drop disables it again.
            gameObject.GetComponent<AudioSource>().enabled = true;
            BonePointer.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            BonePiece1.SetActive(false);
            BonePiece1.GetComponent<BoxCollider>().enabled = false;
            Tray.GetComponent<BoxCollider>().enabled = true;
        }

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece2.GetComponent<BoxCollider>().bounds) && BonePiece2.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            BonePointer.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            BonePiece2.GetComponent<BoxCollider>().enabled = false;
            BonePiece2.SetActive(false);
            Tray.GetComponent<BoxCollider>().enabled = true;
            // count is set at pickup, not at the drop, so the drop that follows uses this piece's
            // index.
            count = 1;
        }

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece3.GetComponent<BoxCollider>().bounds) && BonePiece3.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            BonePointer.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            BonePiece3.GetComponent<BoxCollider>().enabled = false;
            BonePiece3.SetActive(false);
            Tray.GetComponent<BoxCollider>().enabled = true;
            count = 2;
        }

        // Tray drop; each pickup arms the tray's collider and the drop disarms it, so an empty tool
        // passing over the tray drops nothing.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && Tray.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            // For example, picking BonePiece2 sets count to 1, so tray child 1 becomes visible and
            // the count == 1 branch below arms BonePiece3.
            Tray.transform.GetChild(count).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);

            Tray.GetComponent<BoxCollider>().enabled = false;
            if (count == 0)
            {
                BonePiece2.GetComponent<BoxCollider>().enabled = true;
            }

            if (count == 1)
            {
                BonePiece3.GetComponent<BoxCollider>().enabled = true;
            }

            if (count == 2)
            {
                BonePointer.SetActive(false);
                StarParticles.SetActive(true);
                Tube.SetActive(true);
                iTween.MoveTo(Tube, iTween.Hash("x", .13f, "time", .7f, "easetype", iTween.EaseType.linear));
                // The tool deactivates itself here, but the reset steps below still run in this
                // frame.
                gameObject.SetActive(false);
                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", .7f, "easetype", iTween.EaseType.linear));

            }
            gameObject.GetComponent<BoxCollider>().enabled = true;
            isDragging = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
            // The tool snaps to the same resting spot as on release, and the isDragging flag set
            // just above keeps the rest of this drag from moving it.
            gameObject.transform.position = new Vector3(0.76f, -4.12f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", .8f, "y", .8f, "time", .5f, "easetype", iTween.EaseType.linear));
        }
    }
}
