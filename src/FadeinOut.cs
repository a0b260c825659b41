/*
 * Pulses the white tk2dSprite's alpha forever by 0.03 per frame, rising while IsFade is false and
 * falling while it is true.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour {
    bool IsFade;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   if(!IsFade)
        {
            gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.GetComponent<tk2dSprite>().color.a + 0.03f);
            // From alpha 0 this flips near 0.99, as 0.99 + 0.03 floors to 1, and the falling block
            // below then already runs in this same frame.
            if(Mathf.FloorToInt(gameObject.GetComponent<tk2dSprite>().color.a+0.03f)==1)
            {
                IsFade = true;
            }
        }
       if(IsFade)
        {
             gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.GetComponent<tk2dSprite>().color.a - 0.03f);

            if(Mathf.CeilToInt(gameObject.GetComponent<tk2dSprite>().color.a - 0.03f)== 0)
            {
                IsFade = false;
            }
        }
	}
}
