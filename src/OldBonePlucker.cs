/*
 * A drag-and-drop plucking tool: the player picks up this object, touches each of three bones in a
 * fixed order to pluck it, then drops it on a tray. Pressing slides the tray in, shows the pointer
 * and tilts and enlarges the tool; releasing reverses that and snaps the tool home. OnMouseDrag
 * does the work: each frame it moves the tool, then checks overlap with each bone and then with
 * the tray. The bone and tray colliders are switched on and off to enforce the order, and count
 * carries which bone was plucked. After the third bone, the tool hides itself and hands over to
 * Plucker.
 */
using UnityEngine;
using UnityEngine.UI;

public class OldBonePlucker : MonoBehaviour
{
	public GameObject StarParticles;
	public GameObject OldBonePointer;
	public GameObject Plucker;
	public GameObject Tray;
    Vector3 ScreenPoint;
    /// <summary>
    /// World-space gap between the tool and the cursor at press time; it is added back each drag
    /// frame so the tool does not jump to the cursor.
    /// </summary>
    Vector3 Offset;

    public GameObject OldBone1;
    public GameObject OldBone2;
    public GameObject OldBone3;
	/// <summary>
	/// Index of the bone being carried: 0 for the first bone, set to 1 or 2 by the later plucks. It
	/// picks both the tray child to reveal and the next bone to unlock.
	/// </summary>
	public int count;
    bool IsDone;
    /// <summary>
    /// Set true once a bone is dropped on the tray, freezing the tool for the rest of that drag;
    /// the next press clears it.
    /// </summary>
    bool isDragging;  
	private void Start()
	{
		
		// Only the first bone starts pluckable; each later bone is unlocked by the tray drop of
		// the one before.
		OldBone1.GetComponent<BoxCollider>().enabled = true;
	}
	private void Update () 
	{

		
	}
	void OnMouseDown() {
		if(!IsDone)
		{
			iTween.MoveTo(Tray,iTween.Hash("x",-1.74f, "time",.7f,"easetype",iTween.EaseType.linear)); isDragging = false;
        OldBonePointer.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x",1f,"y",1f,"time",.5f,"easetype",iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z" ,-20f,"time",.5f,"easetype",iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The cursor is converted at depth 0, the same as in OnMouseDrag, so the offset and the
        // drag position use the same mapping.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}

	void OnMouseUp() {
		if(!IsDone)
		{
			OldBonePointer.SetActive(false);
		iTween.MoveTo(Tray,iTween.Hash("x", -6f, "time", .7f,"easetype",iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z",0f,"time",.5f,"easetype",iTween.EaseType.linear));
        // Snaps the tool back to its rest spot, the same one used after a drop on the tray.
        gameObject.transform.position = new Vector3(0.18f,-4.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("x",0.8f,"y",0.8f,"time",.5f,"easetype",iTween.EaseType.linear));
	
		}
	}
	
	void OnMouseDrag() 
    {
		// Once a drop has happened, further drag frames do nothing until the button is pressed
		// again.
		if(isDragging) 
        {     
            return;
        }
        Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + Offset;
        transform.position = currentPosition;
		
		//First Pluck
		 if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone1.GetComponent<BoxCollider>().bounds)&&OldBone1.GetComponent<BoxCollider>().enabled == true)
			{
				GetComponent<AudioSource>().enabled = true;
				 OldBonePointer.transform.position = new Vector3(-1.99f , 1.38f);
				 OldBonePointer.SetActive(false);
				 iTween.MoveTo(Tray,iTween.Hash("x",-1.74f, "time",.7f,"easetype",iTween.EaseType.linear));
					transform.GetChild(0).gameObject.SetActive(false);
					 transform.GetChild(1).gameObject.SetActive(true);
					 OldBone1.SetActive(false);
					 OldBone1.GetComponent<BoxCollider>().enabled = false;
					 Tray.GetComponent<BoxCollider>().enabled = true;
			}
			 // A bone counts only while its collider is enabled, so a plucked bone cannot be taken
			 // twice and a locked bone is ignored.
			 if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone2.GetComponent<BoxCollider>().bounds)&&OldBone2.GetComponent<BoxCollider>().enabled == true)
			 {
				GetComponent<AudioSource>().enabled = true;
				 OldBonePointer.transform.position = new Vector3(-2.27f , -0.31f);
				OldBonePointer.SetActive(false);
				iTween.MoveTo(Tray,iTween.Hash("x",-1.74f, "time",.7f,"easetype",iTween.EaseType.linear));
					transform.GetChild(0).gameObject.SetActive(false);
					 transform.GetChild(2).gameObject.SetActive(true);
					 OldBone2.GetComponent<BoxCollider>().enabled = false;
					 OldBone2.SetActive(false);
					 Tray.GetComponent<BoxCollider>().enabled = true;
					 count = 1;
			 }
			 if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone3.GetComponent<BoxCollider>().bounds)&&OldBone3.GetComponent<BoxCollider>().enabled == true)
			 {
				GetComponent<AudioSource>().enabled = true;
				 OldBonePointer.SetActive(false);
				 iTween.MoveTo(Tray,iTween.Hash("x",-1.74f, "time",.7f,"easetype",iTween.EaseType.linear));
					transform.GetChild(0).gameObject.SetActive(false);
					 transform.GetChild(3).gameObject.SetActive(true);
					 OldBone3.GetComponent<BoxCollider>().enabled = false;
					 OldBone3.SetActive(false);
					 Tray.GetComponent<BoxCollider>().enabled = true;
					 count = 2;
			 }
			  // The tray collider is on only while a bone is carried. Because the checks run in
			  // order, a pluck and a drop can both happen in one frame if the tool overlaps both.
			  if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds)&&Tray.GetComponent<BoxCollider>().enabled == true)
			 {
				 GetComponent<AudioSource>().enabled = false;
				 // Example: the first bone leaves count at 0, so tray child 0 appears and bone 2
				 // unlocks; bone 2 sets 1, revealing child 1 and unlocking bone 3; bone 3 sets 2
				 // and ends the sequence.
				 Tray.transform.GetChild(count).gameObject.SetActive(true);
				 transform.GetChild(0).gameObject.SetActive(true);
					 transform.GetChild(1).gameObject.SetActive(false);
					 transform.GetChild(2).gameObject.SetActive(false);
					 transform.GetChild(3).gameObject.SetActive(false);
					 Tray.GetComponent<BoxCollider>().enabled = false;
				 if(count == 0)
				 {
					 OldBone2.GetComponent<BoxCollider>().enabled = true;
				 }
				  if(count == 1)
				 {
					 OldBone3.GetComponent<BoxCollider>().enabled = true;
				 }
				 	 if(count == 2)
				 {
					 	 OldBonePointer.SetActive(false);
						 StarParticles.SetActive(true);
						 gameObject.SetActive(false);
					 Plucker.SetActive(true);
					 iTween.MoveTo(Plucker,iTween.Hash("x",.18f, "time",.7f,"easetype",iTween.EaseType.linear));
					 // This object is hidden, so the oncomplete message does not reach it; Invoke still
					 // runs and calls onComplete when the tray finishes sliding out, which hides the tray.
					 iTween.MoveTo(Tray,iTween.Hash("x",-5, "time",.7f,"easetype",iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject  ));
					 Invoke("onComplete", .7f);
				 } 
				  // The tool is reset the same way as on mouse up, because the drop happens while
				  // the button is still held.
				  gameObject.GetComponent<BoxCollider>().enabled = true;
                isDragging = true;
        iTween.RotateTo(gameObject, iTween.Hash("z",0f,"time",.5f,"easetype",iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(0.18f,-4.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("x",0.8f,"y",0.8f,"time",.5f,"easetype",iTween.EaseType.linear));
				
			 }
		
    }
	/// <summary>
	/// Runs when the closing tray slide ends, hiding the pointer and the tray together.
	/// </summary>
	public void onComplete()
	{
		OldBonePointer.SetActive(false);
		Tray.SetActive(false);
	}
}
