/*
 * Blood-clearing step. While the picker is dragged over BloodEffect, each drag event fades the
 * sprite's alpha by 0.005 and grows Pbar's child 0 by 0.005 in y. When that fill reaches 1, the
 * picker shows its own first child, locks itself and slides off to x -7, and onComplete then
 * deactivates it. Pbar is shown on press and hidden on release or when the fill completes.
 */
using UnityEngine;

public class PickerRed : MonoBehaviour {
    public GameObject Pbar;
    public GameObject BloodEffect;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone = false;
    bool isDragging;
    // Use this for initialization
    void Start () {
        BloodEffect.GetComponent<BoxCollider>().enabled = true;
        // Progress starts empty: child 0 of Pbar gets y scale 0, and each overlapping drag event
        // adds 0.005.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        if (!IsDone)
        {
            Pbar.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
               "x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z",-20f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        if (!IsDone)
        {
            Pbar.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash(
                "z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.19f, -3.19f, 0);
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
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(BloodEffect.GetComponent<BoxCollider>().bounds) && BloodEffect.GetComponent<BoxCollider>().enabled)
        {
            // The color is rebuilt with white RGB, so any tint on the sprite is replaced; only
            // alpha keeps falling, and it is not clamped at 0.
            BloodEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, BloodEffect.GetComponent<tk2dSprite>().color.a - 0.005f);
            // Progress counts drag events, not time: each event with overlap adds 0.005 whether or
            // not the pointer moved.
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1f);
            // The test adds another 0.005 before flooring, so it passes once the scale is 0.995 or
            // more. Starting from 0 that takes about 199 events, by which time alpha has dropped
            // by about 1.
            if(Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                IsDone = true;
                isDragging = true;
                // Leaves toward world x -7 over 0.7 s; onComplete then deactivates the picker.
                iTween.MoveTo(this.gameObject, iTween.Hash("x",-7.0, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
                Pbar.SetActive(false);
            }
        }
    }
    public void onComplete()
    {
        this.gameObject.SetActive(false);
    }
}
