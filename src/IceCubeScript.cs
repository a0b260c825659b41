/*
 * Runs an ice cube that is rubbed over a target to fade it out while a progress bar fills. Start
 * enables the target's collider and sets the bar to zero, and a press shows the pointer and the
 * bar. Each drag frame over the enabled target plays sound, hides the pointer, lowers the target
 * sprite's alpha by 0.005 and grows the bar by 0.005. When the bar is full, the cube, bar and
 * target are hidden and the injection slides in with star particles.
 */
using UnityEngine;

public class IceCubeScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject IcePointer;
    public GameObject Injection;
    public GameObject Pbar;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject D8Effect;
    bool IsDone;
    bool isDragging;
    void Start()
    {
        D8Effect.GetComponent<BoxCollider>().enabled = true;

        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        IcePointer.SetActive(true);
        Pbar.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }
    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        if (IsDone == false)
        {
            IcePointer.SetActive(false);
            // A release before the bar fills sends the cube back to (2.22, -3.44). Because this
            // Vector3 has two arguments, z is 0.
            gameObject.transform.position = new Vector3(2.22f, -3.44f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (IsDone == true)
        {
            gameObject.transform.position = new Vector3(-0.1299f, -3.86f);
        }
    }
    void OnMouseDrag()
    {
        if (isDragging == true)
        {
            return;
        }
        var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(D8Effect.GetComponent<BoxCollider>().bounds))
        {
            if (D8Effect.GetComponent<BoxCollider>().enabled == true)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                IcePointer.SetActive(false);
                // The sprite's colour is set to white each frame. Its alpha falls in step with the
                // bar, so the roughly 199 frames needed to fill the bar also lower it by about 1.
                D8Effect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, D8Effect.GetComponent<tk2dSprite>().color.a - 0.005f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);


                // Same full-bar test as the bottle: y + 0.005 floors to 1 once y is about 0.995.
                if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
                {
                    gameObject.SetActive(false);
                    Pbar.SetActive(false);
                    D8Effect.SetActive(false);
                    Injection.SetActive(true);
                    iTween.MoveTo(Injection, iTween.Hash("x", 2f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                    StarParticles.SetActive(true);
                }
            }
        }
    }
}
