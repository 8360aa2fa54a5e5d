// A plain stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host registers a builder
// for each scene in build order, and loading one destroys the loaded scene's objects but those kept with
// DontDestroyOnLoad, builds the new one, restarts timeSinceLevelLoad and raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
  public record struct Scene(string name, int buildIndex);

  public enum LoadSceneMode { Single }

  public static class SceneManager
  {
    private static List<(string name, Action build)> scenes = new List<(string, Action)>();
    private static Scene activeScene;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    public static void Register(string name, Action build)
    {
      scenes.Add((name, build));
    }

    internal static void Reset()
    {
      scenes.Clear();
      sceneLoaded = null;
    }

    public static Scene GetActiveScene()
    {
      return activeScene;
    }

    public static void LoadScene(string sceneName)
    {
      LoadScene(scenes.FindIndex(s => s.name == sceneName));
    }

    public static void LoadScene(int sceneBuildIndex)
    {
      foreach (GameObject g in Engine.objects.Where(g => !g.persistent).ToList())
        Object.Destroy(g);
      activeScene = new Scene(scenes[sceneBuildIndex].name, sceneBuildIndex);
      Time.timeSinceLevelLoad = 0;
      scenes[sceneBuildIndex].build();
      sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
    }
  }
}
