// Stand-in for Unity's engine services (Time, Input, GUI, Screen, QualitySettings, Application,
// audio, assets, cameras, attributes): not Unity itself. Assets are blank placeholders with a name.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { A, C, G, H, K, L, S, X, Return, RightArrow, LeftArrow }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>True in the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
        public static Touch[] touches => Host.touches;
    }

    public enum ScaleMode { StretchToFill }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), box = new GUIStyle();
    }

    /// <summary>Records what OnGUI draws in Host.Drawn; a button answers the host's click.</summary>
    public static class GUI
    {
        static GUISkin current;
        public static GUISkin skin { get => current ??= new GUISkin { name = "default" }; set => current = value; }

        public static void DrawTexture(Rect r, Texture image, ScaleMode mode = ScaleMode.StretchToFill) => Host.Draw("texture " + image?.name, r);
        public static void Box(Rect r, string text) => Host.Draw("box " + text, r);

        public static bool Button(Rect r, string text)
        {
            Host.Draw("button", r);
            return Host.TakeClick(r);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen;
        public static Resolution[] resolutions { get; } =
            new[] { (800, 600), (1024, 768), (1280, 720), (1366, 768), (1600, 900), (1920, 1080) }
                .Select(r => new Resolution { width = r.Item1, height = r.Item2 }).ToArray();

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone => progress >= 1;
    }

    public static class Application
    {
        public static int loadedLevel => Host.SceneIndex(Host.Scene);
        public static void LoadLevel(string name) => Host.Load(name);
        public static void LoadLevel(int index) => Host.Load(Host.SceneName(index));

        /// <summary>Progress rises over a few frames, then the scene loads.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.loads.Add(op);
            return op;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class Material : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Host.Log("play " + clip?.name);
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
