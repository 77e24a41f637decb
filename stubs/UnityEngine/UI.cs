// Stand-in for the Unity engine, written from what the scripts call: UI text and scene loading.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame.
        public static void LoadScene(string name)
        {
            Engine.pendingScene = name;
        }
    }
}
