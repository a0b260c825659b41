using UnityEngine;

/// <summary>
/// Falling dead bee: drops 7 units locally, then hides itself.
/// </summary>
public class DeadBeeAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // islocal makes y relative to the parent, so the bee falls from the one it replaced.
        iTween.MoveTo(gameObject, iTween.Hash("y", -7f, "time", 0.7f, "easetype", iTween.EaseType.linear,"oncomplete","onComplete", "oncompletetarget", gameObject,"islocal",true));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void onComplete()
    {
        gameObject.SetActive(false);
    }
}
