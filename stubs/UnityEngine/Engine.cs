// Stand-in for the Unity engine: time, saved preferences, screen, application, and the
// components that hold state for the renderer, the sound and the animation system.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;

        public static float timeScale = 1f;

        /// <summary>Scaled seconds since the host started.</summary>
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return inFixedStep ? 0.02f : 0.02f * timeScale; }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width = 960;
        public static int height = 540;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.Quit = true;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters;

        Dictionary<string, object> Parameters
        {
            get { return parameters ??= new Dictionary<string, object>(); }
        }

        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public bool GetBool(string name) { return Parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        public int GetInteger(string name) { return Parameters.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}
