using UnityEngine;

public class MusicControllar : MonoBehaviour {

    public static MusicControllar Instance;
    MusicControllar[] _Instance;
    /// <summary>
    /// Every other copy is destroyed, so the newest one that runs Awake is the one kept, and its
    /// music carries across scene loads.
    /// </summary>
    void Awake () {
        _Instance = FindObjectsOfType(typeof(MusicControllar)) as MusicControllar[];
        for (int i = 0; i < _Instance.Length; i++)
        {
            if (_Instance[i] != this)
            {
                Destroy(_Instance[i].gameObject);
            }
        }
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Not called in the code shown.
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
