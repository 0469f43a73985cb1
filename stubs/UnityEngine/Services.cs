// Stand-in for Unity's engine services (UnityEngine): time, screen, maths, logging, Resources,
// PlayerPrefs kept in a file, the clipboard and WWW, for the scripts to run without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Game time: deltaTime is the frame's real time scaled by timeScale, so 0 stops the game.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>
        /// Raised for every Debug message.
        /// </summary>
        public static event LogCallback logMessageReceived;

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Application.Raise(message?.ToString(), string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
            Application.Raise(message?.ToString(), Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
            Application.Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    /// <summary>
    /// Text assets are read from Resources/ beside the running program; prefabs are the ones the host
    /// registered.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Takes the object out of the scene and keeps it as the prefab loaded from path.
        /// </summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Engine.mRoots.Remove(prefab);
            mPrefabs[path] = prefab;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(GameObject))
            {
                mPrefabs.TryGetValue(path, out GameObject prefab);
                return prefab;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0]));
        }
    }

    /// <summary>
    /// Strings kept in one JSON file, written on every change so they outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static string mFilePath = "PlayerPrefs.json";
        static Dictionary<string, string> mValues;

        /// <summary>
        /// The file the host chose; changing it reads that file next.
        /// </summary>
        public static string FilePath
        {
            get { return mFilePath; }
            set
            {
                mFilePath = value;
                mValues = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (mValues == null)
                {
                    mValues = File.Exists(mFilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(mFilePath))
                        : new Dictionary<string, string>();
                }
                return mValues;
            }
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(mFilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The clipboard, kept in memory.
        /// </summary>
        public static string systemCopyBuffer = string.Empty;
    }

    /// <summary>
    /// A real HTTP GET; a coroutine that yields it goes on once it has finished.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task mRequest;

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        public bool isDone
        {
            get { return mRequest.IsCompleted; }
        }

        public WWW(string url)
        {
            mRequest = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                HttpResponseMessage response = await mClient.GetAsync(url).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Boot.cs imports this namespace and uses nothing from it.
    /// </summary>
    public static class SceneManager
    {
    }
}
