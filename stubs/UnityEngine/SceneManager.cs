// Stand-in for the Unity engine (not Unity): scenes by build index, UI text.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Set by the host: each build index's scene name and the builder that makes it.
        public static (string name, Action build)[] buildSettings;
        internal static int active, next = -1;

        public static Scene GetActiveScene() => new Scene { name = buildSettings[active].name };

        // Runs at the end of the frame, or at once when the host asks between frames.
        public static void LoadScene(int sceneBuildIndex)
        {
            next = sceneBuildIndex;
            if (!Engine.inFrame) Engine.Load();
        }

        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(buildSettings, s => s.name == sceneName));
    }
}
