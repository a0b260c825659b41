/*
 * Runs a thermometer that is dragged onto a marked point, after which a bar fills and the
 * stethoscope step begins. Pressing enlarges it, tilts it to 80 degrees and shows the point.
 * Releasing hides the point and, if the step is not done, eases it to 0.7 scale and 90 degrees and
 * returns it to (0, -4). Touching the point locks it at (0.85, 1.35), swaps in the sad lip and
 * tweens the bar's first child to y = 1 over 5 s. iTween then calls onComplete on this script.
 */
using UnityEngine;

public class ThermaMeterScript : MonoBehaviour
{
    public GameObject Sadlip, NormalLip;
    public GameObject StarParticles;
    public GameObject ThermaMeterPoint;
    public GameObject ThermaMeter;
    public GameObject ThermoBar;
    public GameObject Stetho,StethoScreen;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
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
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 80f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ThermaMeterPoint.SetActive(true);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        // The point is hidden on every release, including after the step is done.
        ThermaMeterPoint.SetActive(false);
        if (IsDone == false)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 90.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            gameObject.transform.position = new Vector3(0.0f, -4.0f, 0f);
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
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(ThermaMeterPoint.GetComponent<BoxCollider>().bounds))
            {

                gameObject.GetComponent<AudioSource>().enabled = true;
                NormalLip.SetActive(false);
                Sadlip.SetActive(true);
                IsDone = true;
                isDragging = true;
               
                gameObject.transform.position = new Vector3(0.85f, 1.35f, 0f);
                // A tween with zero duration returns the scale to 0.7, undoing the enlarge done in
                // OnMouseDown.
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0f, "easetype", iTween.EaseType.linear));
                ThermoBar.GetComponent<AudioSource>().enabled = true;
                // Because oncompletetarget is this object, iTween calls onComplete on this script
                // rather than on the bar. The lowercase name must match the method below.
                iTween.ScaleTo(ThermoBar.transform.GetChild(0).gameObject, iTween.Hash("y", 1.0f, "time", 5.0f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete","oncompletetarget",gameObject));
            }

        }
    }
    /// <summary>
    /// Runs once, when the five-second bar tween ends. Because it deactivates this object, the
    /// thermometer gets no more mouse events, and the stethoscope and its screen slide in to take
    /// over.
    /// </summary>
    public void onComplete()
    {
        NormalLip.SetActive(true);
        Sadlip.SetActive(false);
       
        ThermoBar.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
        ThermoBar.SetActive(false);
        Stetho.SetActive(true);
        StethoScreen.SetActive(true);
        iTween.MoveTo(Stetho, iTween.Hash("x", 0.89f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(StethoScreen, iTween.Hash("x", 2.34f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }
}
