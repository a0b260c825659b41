/*
 * Tube tool that is dragged onto the objects d1, d2, d3 and d4 in fixed order, one per drag. Start
 * arms only d1's collider. Touching the armed object locks the tool at a fixed position for that
 * step, enables its sound, shows a child object and starts a fade of that object in Update. Three
 * seconds later the matching OnComplete resets the tool, disarms and hides that object and arms
 * the next one. The fourth instead hides the tool, shows the particles and slides in Cleaner.
 */
using UnityEngine;
using UnityEngine.UI;

public class TubeBoneScript : MonoBehaviour {
    public GameObject StarParticles;
    public GameObject TubePointer;
    public GameObject Cleaner;
    public GameObject d1;
    public GameObject d2;
    public GameObject d3;
    public GameObject d4;
    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// Each IsFading flag makes Update lower that object's sprite alpha by 0.005 per frame, and the
    /// OnComplete that ends the step clears it again.
    /// </summary>
    bool IsFading1;
    bool IsFading2;
    bool IsFading3;
    bool IsFading4;
    bool IsDone;
    bool isDragging = false;

    // Use this for initialization
    void Start ()
    {
        // Arming d1 here starts the chain; the later objects are armed only by the OnComplete
        // methods.
        d1.GetComponent<BoxCollider>().enabled =true;    
    }

    // Update is called once per frame
    void Update ()
    {
        if (IsFading1)
        {
            // The step is per frame, not per second. At 60 frames per second, alpha drops about
            // 0.3 per second, so over the three-second wait it falls from 1 to about 0.1. The RGB
            // values are forced to white on every frame.
            d1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d1.GetComponent<tk2dSprite>().color.a - 0.005f);
            
        }

        if (IsFading2)
        {
            d2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d2.GetComponent<tk2dSprite>().color.a - 0.005f);
        }

        if (IsFading3)
        {
            d3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d3.GetComponent<tk2dSprite>().color.a - 0.005f);
        }
        if (IsFading4)
        {
            d4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d4.GetComponent<tk2dSprite>().color.a - 0.005f);
        }
    }

    void OnMouseDown()
    {
        if (IsDone)
        {
            return;
        }
        TubePointer.SetActive(true);
        // A press sets the tool to scale 0.8 and a 52.6 degree tilt; a release and each OnComplete
        // set it back to 0.7 and 0 degrees.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 52.6f, "time", .5f, "easetype", iTween.EaseType.linear));
        
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void OnMouseUp()
    {
        if (IsDone)
        {
            return;
        }
        TubePointer.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));

        // This is the resting position; OnComplete1 to OnComplete3 also return the tool here.
        gameObject.transform.position = new Vector3(0.13f, -4.15f,0);
        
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

        // Only the object whose collider is armed responds, and each OnComplete arms the next one,
        // so the order d1, d2, d3, d4 holds.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d1.GetComponent<BoxCollider>().bounds) && d1.GetComponent<BoxCollider>().enabled)
        {
            // The pointer is moved to its next spot while it is hidden, so the next press shows it
            // there; the d4 branch leaves it where it is.
            TubePointer.transform.position = new Vector3(0.23515f, 1.65343f, 0f);
            TubePointer.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
            // Only the d1 step flips the sprite and uses child 1; the other steps use child 0, and
            // OnComplete1 undoes the flip.
            gameObject.GetComponent<tk2dSprite>().FlipX = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
            IsFading1 = true;
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(1.55f, -0.46f, 0);
            // These flags freeze pressing, releasing and dragging until the delayed OnComplete
            // clears them, so releasing during the wait does not snap the tool back.
            IsDone = true;
            isDragging = true;
            // The tool stays in place for three seconds, which is the same wait the fade gets
            // before OnComplete1 hides d1.
            Invoke("OnComplete1", 3f);
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d2.GetComponent<BoxCollider>().bounds) && d2.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.transform.position = new Vector3(-2.1318f, -0.9318f, 0f);
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            IsFading2 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(0.8412f, 2.18f,0);
            Invoke("OnComplete2", 3f);
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d3.GetComponent<BoxCollider>().bounds) && d3.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.transform.position = new Vector3(0.47f, -3.25f, 0);
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            IsFading3 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(-1.528f, -0.3989f, 0);
            Invoke("OnComplete3", 3f);

        }

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d4.GetComponent<BoxCollider>().bounds) && d4.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            IsFading4 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(1.0212f, -2.62f, 0);
            Invoke("OnComplete4", 3f);
        }

    }
    /// <summary>
    /// This ends the first step. It hands over to d2 by disabling d1's collider and enabling d2's,
    /// then puts the tool back at its rest position.
    /// </summary>
    public void OnComplete1()
    {

        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<tk2dSprite>().FlipX = false;
        IsDone = false;
        isDragging = false;
        d1.GetComponent<BoxCollider>().enabled = false;
        d2.GetComponent<BoxCollider>().enabled = true;
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(0.13f, -4.15f, 0);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
        // Hiding d1 and clearing its flag stop the fade; alpha is not restored.
        d1.SetActive(false);
        IsFading1 = false;
    }

    /// <summary>
    /// This is the same reset as OnComplete1, but it moves the armed collider from d2 to d3 and
    /// hides child 0 instead of child 1.
    /// </summary>
    public void OnComplete2()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        d2.GetComponent<BoxCollider>().enabled = false;
        d3.GetComponent<BoxCollider>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(0.13f, -4.15f, 0f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
        d2.SetActive(false);
        IsFading2 = false;
    }

    public void OnComplete3()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        d3.GetComponent<BoxCollider>().enabled = false;
        d4.GetComponent<BoxCollider>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(0.13f, -4.15f, 0);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
        d3.SetActive(false);
        IsFading3 = false;
      
    }

    /// <summary>
    /// In the last step there is no collider left to arm and no position reset, because the tool
    /// deactivates itself and Cleaner slides in.
    /// </summary>
    public void OnComplete4()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.linear));
        d4.GetComponent<BoxCollider>().enabled = false;
        d4.SetActive(false);
        IsFading4 = false;
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
        Cleaner.SetActive(true);
        iTween.MoveTo(Cleaner,iTween.Hash("x",2.22f,"time",.7f,"easetype",iTween.EaseType.linear));
    }
}
