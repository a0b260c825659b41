/*
 * Draggable ECG point that mirrors PointEcgDrag2 with its own resting spot, placed position and a
 * three-second completion delay. A press enlarges it and shows CollisionPoint, a drag moves it
 * with the pointer, and a release snaps it back to the left-hand rest position until it has been
 * placed. On overlap it locks in place, plays audio, shows SadLips and increments
 * GameManager.point. If that makes point equal 2, Current appears and OnComplete later restores
 * the face, clears the counter and hands over to the thermometer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsEcgDrag : MonoBehaviour
{
    public GameObject screeen;
    public GameObject SadLips;
    public GameObject NormalLip;
    public GameObject StarParticles;
    public GameObject mask;
    public GameObject EcgScreen;
    public GameObject Point2;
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
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f, "easetype", iTween.EaseType.linear));
        CollisionPoint.SetActive(true);
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }

    void OnMouseUp()
    {
        // The scale-up and the hiding of CollisionPoint both come before the IsDone return, so
        // they also happen after placement.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "easetype", iTween.EaseType.linear));
        CollisionPoint.SetActive(false);
        if (IsDone)
        {
            return;
        }

        Debug.Log("Hi");
        // This x value is the mirror of the other point's rest position, so each point returns to
        // its own side.
        gameObject.transform.position = new Vector3(-1.04f, -3.7917f, 0);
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
            gameObject.GetComponent<AudioSource>().enabled = true;
            SadLips.SetActive(true);
            NormalLip.SetActive(false);
            gameObject.transform.position = new Vector3(-0.299f, -0.018f, 0);
            isDragging = true;
            IsDone = true;
            // Whichever of the two points is placed second sees point == 2 and runs completion. If
            // this one is second, the delay is 3 seconds; if the other one is, it is 5.
            GameManager.Instance.point++;
            if (GameManager.Instance.point == 2)
            {
                Current.SetActive(true);
                // The method is looked up by name, so OnComplete must keep exactly this name.
                Invoke("OnComplete", 3f);
            }

        }
    }

    public void OnComplete()
    {
        screeen.SetActive(false);
        SadLips.SetActive(false);
        NormalLip.SetActive(true);
        GameManager.Instance.point = 0;
        StarParticles.SetActive(true);
        Point2.SetActive(false);
        // Deactivating this object ends its drag handling; Point2 and the mask are hidden with it.
        gameObject.SetActive(false);
        mask.SetActive(false);
        EcgScreen.SetActive(false);
        thermoMeter.SetActive(true);
        thermoMeterBar.SetActive(true);
        iTween.MoveTo(thermoMeter, iTween.Hash("x", 0f, "time", .7f, "easetype", iTween.EaseType.linear));
    }
}
