// Part of the plain stand-in for the Unity engine (stubs/UnityEngine.cs).
namespace UnityEngine.UI {
    public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The player loads it at the end of the frame.
        public static string requested;
        public static void LoadScene(string name) => requested = name;
    }
}
