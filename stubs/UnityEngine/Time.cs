// Stand-in for Unity's engine: Time, Screen, Application, SystemInfo, Debug and the enum SystemLanguage.
using System;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_FixedTime;
        internal static float s_Delta;
        internal static bool s_InFixed;
        static float s_TimeScale = 1f;

        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_Delta; } }
        public static float time { get { return s_InFixed ? (float)s_FixedTime : (float)s_Time; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed and settable here, unlike Unity, where width and height are read-only and follow
        /// the window or display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }


    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public static class Application
    {
        static string s_DataPath;
        /// <summary>Settable by the host; default a folder under the temp dir.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_DataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                return s_DataPath;
            }
            set { s_DataPath = value; Directory.CreateDirectory(value); }
        }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// A settable fixed default here, unlike Unity, which reads the device's language and has
        /// no setter.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.ChineseSimplified;
        public static string identifier { get; set; } = "com.example.game";
        public static void Quit() { Engine.QuitRequested = true; }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                uint h = 2166136261;
                foreach (char c in Environment.MachineName + Environment.UserName) h = (h ^ c) * 16777619;
                return h.ToString("x8") + "0000000000000000000000000000000";
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.Error.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception);
            Console.Error.WriteLine(exception);
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
