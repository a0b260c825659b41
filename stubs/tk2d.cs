// A plain stand-in for 2D Toolkit's sprite and camera, not the renderer: each holds the values the
// game's scripts set and read, and draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public bool FlipX;
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}
