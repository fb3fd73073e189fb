/*
 * Button handlers that quit, load the menu or level select scene by a GameSceneManager index, or
 * start a level through GameCtrl's async loader using the number on a button's Text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuCtrl : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void exit()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }

    public void home()
    {
        Assets.Scripts.Model.GameSceneManager mgr = new Assets.Scripts.Model.GameSceneManager();
        SceneManager.LoadScene(mgr.getSceneIndex(Assets.Scripts.Model.Scene.MENU));
    }

    public void play()
    {
        Assets.Scripts.Model.GameSceneManager mgr = new Assets.Scripts.Model.GameSceneManager();
        SceneManager.LoadScene(mgr.getSceneIndex(Assets.Scripts.Model.Scene.LEVELS));
    }

    public void loadScene(Text text){
    	Assets.Scripts.Model.GameSceneManager mgr = new Assets.Scripts.Model.GameSceneManager();    	
    	// The label must be an integer or int.Parse throws FormatException, and GameCtrl.instance
    	// must exist in the scene.
    	GameCtrl.instance.loadNextScene(mgr.getSceneIndex(mgr.getSceneByLevel(int.Parse(text.text))));

    }

    public void loadScene(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }
}
