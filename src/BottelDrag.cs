/*
 * Runs a drying bottle that fills a progress bar while it is held over a target. Pressing shows
 * the target, bar and particles and tilts the bottle. Each drag frame the bottle spends
 * overlapping the target turns on its sound and grows the bar's first child by 0.005 along y. When
 * the bar is full, the bottle, bar, target and particles are hidden and the picker slides in.
 */
using UnityEngine;

public class BottelDrag : MonoBehaviour
{
    public GameObject Picker;
    public GameObject Pbar;
    public GameObject SprayPoint;
    public GameObject DrayerParticles;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    bool IsDone;
    bool isDragging;

    void Start()
    {
        // The bar's first child starts at zero height, and its y scale is the progress value.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    void OnMouseDown()
    {
        SprayPoint.SetActive(true);
        Pbar.SetActive(true);
        DrayerParticles.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 25.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }
    void OnMouseUp()
    {
        // Sound stops on every release, whether or not the bar is full.
        gameObject.GetComponent<AudioSource>().enabled = false;
        if (IsDone == false)
        {
            SprayPoint.SetActive(false);
            DrayerParticles.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            // A release before the bar fills snaps the bottle back to rest at (2.34, -3.51).
            gameObject.transform.position = new Vector3(2.34f, -3.51f, 0f);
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
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(SprayPoint.GetComponent<BoxCollider>().bounds))
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f,  1);


                // Ends once y + 0.005 floors to 1, meaning y has reached about 0.995. Starting
                // from 0, that takes roughly 199 overlapping drag frames, so how fast the bar
                // fills depends on the frame rate.
                if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
                {
                    gameObject.SetActive(false);
                    Pbar.SetActive(false);
                    SprayPoint.SetActive(false);
                    DrayerParticles.SetActive(false);
                    Picker.SetActive(true);
                    iTween.MoveTo(Picker, iTween.Hash("x", 2.03f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                }
            }
        }
    }
}
