/*
 * Drag tool that treats three wound spots in order. Start enables WoundAfter1's collider. Dropping
 * the tube on the spot whose collider is enabled snaps it in place, starts that spot's fade in
 * Update, and schedules OnComplete1, 2 or 3 three seconds later. Each of the first two completions
 * returns the tube, moves TubePointer and hands the enabled collider on to the next wound. The
 * third hides the tube and shows the reward objects and NextButton. IsDone and isDragging hold the
 * tube still while a spot is treated.
 */
using UnityEngine;

public class TubeDrag : MonoBehaviour {

    public GameObject StarParticles;
    public GameObject BaloonParticles;
    public GameObject NextButton;
    public GameObject TubePointer;
    public GameObject Pbar;
    public GameObject WoundAfter1;
    public GameObject WoundAfter2;
    public GameObject WoundAfter3;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    /// <summary>
    /// Set by OnMouseDrag on a hit and cleared by the matching OnComplete; while set, Update lowers
    /// that wound's alpha by 0.005 per frame.
    /// </summary>
    private bool IsFading1;
    private bool IsFading2;
    private bool IsFading3;
    private bool IsDone;

    void Start()
    {
        WoundAfter1.GetComponent<BoxCollider>().enabled= true;
    }

    // Update is called once per frame
    void Update()
    {
        // The fade is per frame, so over the three-second wait at 60 frames per second the alpha
        // drops by 0.9.
        if(IsFading1)
        {
            WoundAfter1.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, WoundAfter1.GetComponent<tk2dSprite> ().color.a - 0.005f);
        }
        if(IsFading2)
        {
            WoundAfter2.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, WoundAfter2.GetComponent<tk2dSprite> ().color.a - 0.005f);
        }
        if(IsFading3)
        {
            WoundAfter3.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, WoundAfter3.GetComponent<tk2dSprite> ().color.a - 0.005f);
        }
    }

    void OnMouseDown()
    {
         // Presses during treatment are ignored, so the tube stays snapped to the wound.
         if(!IsDone)
         {
               TubePointer.SetActive(true);
      iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 52.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
         }
     
    }
    void OnMouseUp()
    {
         // Releasing without a hit returns the tube to its rest spot, size and angle; after a hit,
         // IsDone leaves it snapped until OnComplete runs.
         if(!IsDone)
         {
               TubePointer.SetActive(false);
               Pbar.SetActive(false);
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.171205f,-3.62f,0);
         }
       
    }
    bool isDragging;
     void OnMouseDrag()
     {
        // Set on a hit, so later drag frames neither move the tube nor start a second Invoke
        // before the completion runs.
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;

        transform.position = curPosition;
         // Checking the collider's enabled state as well as overlap limits each hit to the wound
         // that is current in the chain.
         if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundAfter1.GetComponent<BoxCollider> ().bounds) && WoundAfter1.GetComponent<BoxCollider>().enabled)
         {
          gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.SetActive(false);
          IsFading1= true;
          gameObject.transform.GetChild(0).gameObject.SetActive(true);
          // Child 0 is shown while the tube sits at a fixed spot on this wound.
          gameObject.transform.position= new Vector3(1.1f,-0.67f,0);
          IsDone = true;
          isDragging = true;
         Invoke("OnComplete1" , 3);
       
         }
         if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundAfter2.GetComponent<BoxCollider> ().bounds) && WoundAfter2.GetComponent<BoxCollider>().enabled)
         {
             gameObject.GetComponent<AudioSource>().enabled = true;
             TubePointer.SetActive(false);
          IsDone = true;
          isDragging = true;
                IsFading2= true;
               gameObject.transform.GetChild(0).gameObject.SetActive(true);
          gameObject.transform.position= new Vector3(-1.398f,1.5499f,0);
         Invoke("OnComplete2" , 3);
         }
         if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundAfter3.GetComponent<BoxCollider> ().bounds) && WoundAfter3.GetComponent<BoxCollider>().enabled)
         {
           gameObject.GetComponent<AudioSource>().enabled = true;
          TubePointer.SetActive(false);
          IsDone = true;
          isDragging = true;
                IsFading3= true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position= new Vector3(-1.108f, -1.74f,0);
         Invoke("OnComplete3" , 3);

         }
    }

    /// <summary>
    /// Ends step one: the flags are cleared so presses and drags work again, the enabled collider
    /// moves from wound 1 to wound 2, and TubePointer moves to a fixed spot for the next wound.
    /// </summary>
    public void OnComplete1()
    {
               gameObject.GetComponent<AudioSource>().enabled = false;
       TubePointer.transform.position= new Vector3(-2.0156f,1.05975f,0);
         IsDone = false;
          isDragging = false;
        WoundAfter1.GetComponent<BoxCollider>().enabled = false;
      WoundAfter2.GetComponent<BoxCollider>().enabled= true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
           gameObject.transform.position = new Vector3(2.171205f,-3.62f,0);
      iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Deactivating the wound and clearing IsFading1 stops Update from touching its sprite.
        WoundAfter1.SetActive(false);
         IsFading1 = false;
    }
    /// <summary>
    /// Same as OnComplete1, one step on: wound 2 is retired and wound 3 is armed.
    /// </summary>
    public void OnComplete2()
    {
             gameObject.GetComponent<AudioSource>().enabled = false;
        TubePointer.transform.position= new Vector3(-1.7169f,-2.3349f,0);
      IsDone = false;
      isDragging = false;
     WoundAfter2.GetComponent<BoxCollider>().enabled = false;
      WoundAfter3.GetComponent<BoxCollider>().enabled= true;
       gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(2.171205f,-3.62f,0);
                     iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
         WoundAfter2.SetActive(false);
                  IsFading2 = false; 
    }
    /// <summary>
    /// Last step: no collider is armed and the tube is not moved home; it is deactivated instead,
    /// ending this stage.
    /// </summary>
    public void OnComplete3()
    {
              gameObject.GetComponent<AudioSource>().enabled = false;
         IsDone = false;
          isDragging = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
              iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        WoundAfter3.GetComponent<BoxCollider>().enabled = false;
         WoundAfter3.SetActive(false);
                IsFading3 = false;
                // StarParticles, BaloonParticles and NextButton appear only here, after all three
                // wounds are done.
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                NextButton.SetActive(true);
               BaloonParticles.SetActive(true);
    }
}
