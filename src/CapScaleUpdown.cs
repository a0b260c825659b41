/*
 * A pulsing cap that unlocks the picker when clicked. From Start it ping-pongs its scale to 0.9
 * every 0.5 s, and a press deactivates the cap and enables the picker's box collider.
 */
using UnityEngine;

public class CapScaleUpdown : MonoBehaviour
{
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject Picker;
    // Start is called before the first frame update
    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.SetActive(false);
        Picker.GetComponent<BoxCollider>().enabled = true;
    }
}
