/*
 * Keeps one music object across scenes. Awake destroys the GameObject of every other
 * MusicControllar it finds and marks its own GameObject to persist through scene loads. Awake
 * never sets the static Instance.
 */
using UnityEngine;

public class MusicControllar : MonoBehaviour {

    public static MusicControllar Instance;
    MusicControllar[] _Instances;
    void Awake () {
        _Instances = FindObjectsOfType(typeof(MusicControllar)) as MusicControllar[];
        for (int i = 0; i < _Instances.Length; i++)
        {
            if (_Instances[i] != this)
            {
                Destroy(_Instances[i].gameObject);
            }
        }
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Nothing calls this; Awake keeps the newest copy instead.
    /// </summary>
    void InstantiateController()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        if (this != Instance)
            Destroy(Instance.gameObject);
    }
}
