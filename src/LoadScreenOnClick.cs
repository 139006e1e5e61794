/*
 * Loads a scene by build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreenOnClick : MonoBehaviour
{

    public void LoadByIndex(int sceneIndex)
    {

        Debug.Log("Click.");
        SceneManager.LoadScene(sceneIndex);
    }
}
