/*
 * Runs a stethoscope that is dragged onto a marked point on the patient. Pressing shrinks it to
 * 0.8 and shows the point. Releasing hides the point and, if the step is not yet done, sends the
 * stethoscope back to (0.8932, -6.0548). Touching the point locks it at (1.38, -2.61), swaps the
 * normal lip for the sad one, starts both sounds and a pulsing scale on the machine's first child.
 * Five seconds later, OnComplete brings back the normal lip, hides the tool and brings in the
 * mask.
 */
using UnityEngine;

public class StethoScript : MonoBehaviour
{
    public GameObject SadLip,NormalLip;
    public GameObject StarParticles;
    public GameObject StethoMachine;
    public GameObject StethoPoint;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject Mask;
    bool IsDone;
    bool isDragging;

    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown()
    {
        if (IsDone == false)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        // The point is hidden on every release, including after the step is done.
        StethoPoint.SetActive(false);
        if (IsDone == false)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            gameObject.transform.position = new Vector3(0.8932f, -6.0548f, 0f);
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
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                NormalLip.SetActive(false);
                SadLip.SetActive(true);
                // Both flags lock the tool: IsDone stops the press and release handling, and
                // isDragging stops the drag handling. Nothing in this class clears them.
                IsDone = true;
                isDragging = true;
                gameObject.transform.position = new Vector3(1.38f, -2.61f, 0f);
                StethoMachine.GetComponent<AudioSource>().enabled = true;
                iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
                // Invoke finds OnComplete by its string name and runs it after 5 s.
                Invoke("OnComplete", 5.0f);
            }
        }
    }
    public void OnComplete()
    {
        StethoMachine.GetComponent<AudioSource>().enabled = false;
        NormalLip.SetActive(true);
        SadLip.SetActive(false);
        StarParticles.SetActive(true);
        // The machine slides off to x = 5 while the mask slides in to x = 0.05, both over 0.5 s.
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 5.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.SetActive(false);
        Mask.SetActive(true);
        iTween.MoveTo(Mask, iTween.Hash("x", 0.05f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
}
