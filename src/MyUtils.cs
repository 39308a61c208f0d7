/*
 * Loads the named scene in single mode, which closes the scenes already open.
 */
using UnityEngine.SceneManagement;

public static class MyUtils
{
    public static void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
