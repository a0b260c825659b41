/*
 * One of a pair of draggable ECG points; PointsEcgDrag runs the same flow with its own positions
 * and delay. A press enlarges it and shows its CollisionPoint, a drag moves it with the pointer,
 * and a release snaps it back unless it has been placed. Overlapping CollisionPoint locks it at a
 * fixed spot, plays its sound, shows SadLips and increments the shared GameManager.point. The
 * placement that brings point to 2 shows Current and, five seconds later, OnComplete1 resets the
 * face and point, hides the ECG objects and slides the thermometer in.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointEcgDrag2 : MonoBehaviour
{
    public GameObject screen;
    public GameObject SadLips;
    public GameObject NormalLip;
    public GameObject StarParticles;
    public GameObject mask;
    public GameObject EcgScreen;
    public GameObject Point;
    public GameObject Current;
    public GameObject CollisionPoint;
    public GameObject thermoMeter;
    public GameObject thermoMeterBar;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone;
    bool isDragging = false;
    // Use this for initialization
    void Start()
    {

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
        CollisionPoint.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }

    void OnMouseUp()
    {
        CollisionPoint.SetActive(false);
        // This scale-up to 1.2 runs on every release, even after placement, because it comes
        // before the IsDone check.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "easetype", iTween.EaseType.linear));
        if (IsDone)
        {
            return;
        }

        Debug.Log("Hi");
        // This is the resting position the point returns to when it is released before reaching
        // its target.
        gameObject.transform.position = new Vector3(1.01f, -3.7917f, 0);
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

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(CollisionPoint.GetComponent<BoxCollider>().bounds))
        {
            SadLips.SetActive(true);
            NormalLip.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.position = new Vector3(0.2464f, -0.018f, 0);
            isDragging = true;
            IsDone = true;
            // The counter is shared with PointsEcgDrag. Starting from 0, the first placement makes
            // it 1 and the second makes it 2, so only the second placement schedules the
            // completion.
            GameManager.Instance.point++;
            if (GameManager.Instance.point == 2)
            {
                Current.SetActive(true);
                // Invoke finds the method by its name string, so renaming OnComplete1 leaves this
                // call without a target.
                Invoke("OnComplete1", 5f);
            }

        }
    }

    /// <summary>
    /// Resetting point to 0 lets the pair count from zero again if their objects are reused. The
    /// point deactivates itself along with its partner, the mask and the ECG screen.
    /// </summary>
    public void OnComplete1()
    {
        screen.SetActive(false);
        SadLips.SetActive(false);
        NormalLip.SetActive(true);

        GameManager.Instance.point = 0;
        StarParticles.SetActive(true);
        Point.SetActive(false);
        gameObject.SetActive(false);
        mask.SetActive(false);
        EcgScreen.SetActive(false);
        thermoMeter.SetActive(true);
        thermoMeterBar.SetActive(true);
        iTween.MoveTo(thermoMeter, iTween.Hash("x", 0f, "time", .7f, "easetype", iTween.EaseType.linear));
    }
}
