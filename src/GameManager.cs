/*
 * Lazily created singleton holding the flags that scenes pass to each other; as a plain class kept
 * in a static field, it outlives scene loads.
 */
using UnityEngine;

public class GameManager  {

    private static GameManager instance;
    public int Home;
    public bool Cp;
    /// <summary>
    /// Set only by LevelSelection.OperationScene2; StitchScene.NextButton reads it.
    /// </summary>
    public bool stictch;
    public int point;
    /// <summary>
    /// Index of the current step, which LevelSelection uses as a child index into its button and
    /// lock lists.
    /// </summary>
    public int level= 0;
    public bool level1;
    public bool level2;
    public bool level3;
    public bool level4;
    public bool level5;
    public bool level6;
    public bool level7;
    public bool replay;
    public bool Cotton;

    GameManager()
    {
    }
    public static GameManager Instance
    {
        get
        {
            if(instance== null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
