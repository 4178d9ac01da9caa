// A stand-in for the Unity engine (not Unity's code): time, input, logging, application and scene
// calls, and the attribute and yield instruction the scripts use.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
        public static float time => Engine.time;
    }

    public static class Input
    {
        /// <summary>True during the one frame after the host releases that key.</summary>
        public static bool GetKeyUp(string name) => Engine.keysUp.Contains(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;

        // The host runs on a desktop.
        public static bool isMobilePlatform => false;
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
