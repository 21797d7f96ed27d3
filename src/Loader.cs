/*
 * Switches scenes through a loading screen. Load stores the target in a static field and opens
 * LoadingScreen, and LoaderCallback, run from that scene, then opens the stored target. Scene
 * names must equal the enum member names.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public static class Loader
{
    private static Scene targetScene;
    public enum Scene
    {
        WelcomePage,
        LootablesPage,
        AllItemsPage,
        LoadingScreen
    }
    public static void Load(Scene targetScene)
    {
        Loader.targetScene = targetScene;
        SceneManager.LoadScene(Scene.LoadingScreen.ToString());
        Debug.Log("Here");
    }
    public static void LoaderCallback()
    {
        
        Debug.Log("Here2");
        SceneManager.LoadScene(targetScene.ToString());
        Debug.Log("Here3");
        
    }
}
