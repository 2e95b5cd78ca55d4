// Stand-in for Unity's UI (UnityEngine.UI), SceneManager and the Video module.
using UnityEngine.SceneManagement;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
                Engine.nextScene = sceneName;
            else
                Engine.Error("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
        }
    }
}

namespace UnityEngine.Video
{
    // Only named by App's using directive: the game plays no video
    public class VideoPlayer : Behaviour
    {
    }
}
