/*
 * Drag tool for a three-step task: drag it onto Cotton to pick it up, onto Bottel to dip, then
 * over CottonEffect to fill the Pbar progress bar. Each step enables the next target's collider.
 * AfterDip runs three seconds after the dip and sets IsDone, which changes how presses and
 * releases behave. When the bar fills, the tool and the effect are hidden and PerfumeBottel, if
 * set, slides in.
 */
using UnityEngine;

public class PickerDrag : MonoBehaviour {


    public GameObject StarParticles;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
     public GameObject Pbar;
    // Use this for initialization
    void Start()
    {
        // Child 0 of Pbar is the fill; its y scale runs from 0 here up to 1, when the last step
        // ends.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }
    public GameObject DetolPoint;
    public GameObject PerfumeBottel;
     public GameObject Cotton;
      public GameObject Bottel;
      public GameObject CottonEffect;
    private bool IsDone;
    private bool isDragging;

    void OnMouseDown()
    {
        if(IsDone)
        {
            Pbar.SetActive(true);
        }
        iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Offset keeps the grab point under the cursor, so the tool does not jump to the pointer
        // when dragging starts.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // Starts the ping-pong scale pulse on Cotton at each press.
        iTween.ScaleTo(Cotton, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        if(!IsDone)
        {
            // Before the dip, the tool snaps back to its start spot when released.
            gameObject.transform.position = new Vector3(2.51f, -2.73f);
        }
        if(IsDone)
        {
            iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            gameObject.transform.position = new Vector3(2.04f, -3.58f);
            Pbar.SetActive(false);
            DetolPoint.SetActive(true);
        }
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

        // OnMouseDrag runs each frame while the press lasts, so these checks run every frame;
        // disabling a target's collider is what stops a step from repeating.
        if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Cotton.GetComponent<BoxCollider> ().bounds) && Cotton.GetComponent<BoxCollider>().enabled)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
          Cotton.GetComponent<BoxCollider>().enabled = false;
          Cotton.SetActive(false);
          // The bottle collider is enabled in the same pass, so the bottle check below can fire
          // this frame if the tool overlaps both targets.
          Bottel.GetComponent<BoxCollider>().enabled = true;
        }
        if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Bottel.GetComponent<BoxCollider> ().bounds) && Bottel.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<Animator> ().enabled = true;
       // Disarming the bottle at once queues AfterDip only once.
       Invoke("AfterDip",3);
       Bottel.GetComponent<BoxCollider>().enabled = false;
        }

        if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (CottonEffect.GetComponent<BoxCollider> ().bounds) && CottonEffect.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
        DetolPoint.SetActive(false);
            Debug.Log("HIII");
           CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1 , CottonEffect.GetComponent<tk2dSprite>().color.a - 0.005f);
           // Each overlapping drag frame fades CottonEffect by 0.005 and grows the fill by 0.005.
           Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);
          
        // Starting from 0, the fill ends after about 199 overlapping frames, when 0.995 + 0.005
        // floors to 1.
        if(Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
        {
            StarParticles.SetActive(true);
        	gameObject.SetActive(false);
           Pbar.SetActive(false);
		CottonEffect.SetActive(false);
	    if(PerfumeBottel != null)
       {
        PerfumeBottel.SetActive(true);
               iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 1.88f, "time", .7f, "easetype", iTween.EaseType.linear));

       }
       }
        }
    }


    /// <summary>
    /// Swaps the tool's child 1 for child 2, clears its rotation, parks it at a fixed spot, and
    /// arms CottonEffect for the last step.
    /// </summary>
    public void AfterDip()
    {
        IsDone = true;
     gameObject.GetComponent<Animator> ().enabled = false;
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        Cotton.SetActive(false);
        Bottel.SetActive(false);
        Bottel.GetComponent<BoxCollider>().enabled = false;
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.04f,-3.58f);

        Pbar.SetActive(true);
        DetolPoint.SetActive(true);
        CottonEffect.GetComponent<BoxCollider>().enabled = true;
    }
}
