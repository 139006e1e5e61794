using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Load a scene from its build index, replacing the current scene.
    /// </summary>
    public void LoadByIndex(int sceneIndex)
    {

        Debug.Log("Click.");
        SceneManager.LoadScene(sceneIndex);
    }
}
