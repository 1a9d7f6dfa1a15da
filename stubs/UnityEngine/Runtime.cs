// Stand-in for the Unity engine API (UnityEngine): time, input, screen, application and scene
// loading, PlayerPrefs in a plain file, logging, Resources and WWW over HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.Step * Engine.timeScale; } }
        public static float time { get { return Engine.time; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
        public static int frameCount { get { return Engine.frameCount; } }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// The stopwatch starts when this class is initialised, which can be later than program
        /// start, unlike Unity, which counts from startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, KeypadEnter, LeftShift, RightShift,
        UpArrow, DownArrow, LeftArrow, RightArrow, Alpha0, Alpha1, Alpha2, Alpha3,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysHeld.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Engine.mouseDown[button]; }
        public static bool GetMouseButton(int button) { return Engine.mouseHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return Engine.mouseUp[button]; }
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that scripts may overwrite, unlike Unity, whose width and height are
        /// read-only and follow the real screen or window.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        /// <summary>The folder of the game's data files, beside the program.</summary>
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        public static void LoadLevel(string name) { Engine.LoadScene(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadScene(name, true); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, not to Unity's console or player log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
    }

    /// <summary>Kept in a plain file named by the setting PLAYERPREFS: one "key\ttype\tvalue" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".moorabaraba-playerprefs") : path;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Unescape(p[0]), v = Unescape(p[2]);
                        values[key] = p[1] == "int" ? int.Parse(v) : p[1] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        /// <summary>Forgets what was read, so the file is read again on next use.</summary>
        public static void Reload() { values = null; }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" +
                Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
        }
        // A null key is taken as the empty key.
        public static bool HasKey(string key) { return Values.ContainsKey(key ?? ""); }
        public static void DeleteKey(string key) { Values.Remove(key ?? ""); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key ?? ""] = value; }
        public static void SetFloat(string key, float value) { Values[key ?? ""] = value; }
        public static void SetString(string key, string value) { Values[key ?? ""] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key ?? "", out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return Values.TryGetValue(key ?? "", out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key ?? "", out v) && v is string s ? s : defaultValue; }
    }

    /// <summary>One shared instance per name and type; prefabs are registered by the host, any
    /// other asset is a blank placeholder.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        public static void Register(string name, Object asset) { assets[(name, asset.GetType())] = asset; }
        public static Object Load(string name) { return Load(name, typeof(GameObject)); }
        public static T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public static Object Load(string name, Type type)
        {
            Object asset;
            if (assets.TryGetValue((name, type), out asset)) return asset;
            // A GameObject or Object request falls back to any asset registered under that name,
            // whatever its type, and gives null if there is none; any other type not registered
            // gets a new blank asset that is stored for later calls, unlike Unity, which gives
            // null for a missing asset.
            if (type == typeof(GameObject) || type == typeof(Object)) return assets.FirstOrDefault(a => a.Key.Item1 == name).Value;
            asset = type == typeof(Texture) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type);
            asset.name = name;
            assets[(name, type)] = asset;
            return asset;
        }
    }

    /// <summary>Sends its request with HttpClient, through the proxy that http_proxy names when the
    /// request is made (see Proxy); error is null on success.</summary>
    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary>The proxy of http_proxy as set when each request is made, for HttpClient and
        /// WebRequest (HttpClient alone reads it once); unset, a loopback port where nothing
        /// listens, so requests fail as offline. The engine makes it HttpClient.DefaultProxy.</summary>
        internal class Proxy : System.Net.IWebProxy
        {
            public System.Net.ICredentials Credentials { get; set; }
            public bool IsBypassed(Uri host) { return false; }
            public Uri GetProxy(Uri destination)
            {
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                return new Uri(string.IsNullOrEmpty(proxy) ? "http://127.0.0.1:0" : proxy);
            }
        }

        public string url;
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url.Trim());
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                if (headers != null && headers.TryGetValue("Content-Type", out string type))
                    request.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(type);
            }
            if (headers != null)
                foreach (var header in headers)
                    if (header.Key != "Content-Type") request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            System.Threading.Interlocked.Increment(ref Engine.PendingRequests);
            client.SendAsync(request).ContinueWith(async t =>
            {
                try
                {
                    HttpResponseMessage response = t.Result;
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = (e.InnerException ?? e).Message; }
                isDone = true;
                System.Threading.Interlocked.Decrement(ref Engine.PendingRequests);
            });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.LoadedScene }; }
    }
}
