/*
 * Loads the scene named by gotoScene, replacing every currently loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class changeScene : MonoBehaviour
{
    public string gotoScene;
    
    public void NextScene()
    {
        SceneManager.LoadScene(gotoScene, LoadSceneMode.Single);
    }
}
