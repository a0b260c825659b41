using UnityEngine;
using UnityEngine.SceneManagement;
public class CleaningMain : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Flags are set after LoadScene; this works because LoadScene finishes on the next frame and
    /// GameManager is expected to persist across scenes.
    /// </summary>
    public void NextButton()
    {
        
        SceneManager.LoadScene(1);
        GameManager.Instance.level2 = true;
        GameManager.Instance.level = 2;
    }
    public void BackButton()
    {
        SceneManager.LoadScene(1);
    }
    public void OperationScene2()
    {
        SceneManager.LoadScene(1);
        GameManager.Instance.level6 = true;
        GameManager.Instance.level = 6;
       
    }
}
