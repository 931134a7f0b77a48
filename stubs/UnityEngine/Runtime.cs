// Stand-in for the Unity engine: time, input, screen, device and platform, PlayerPrefs, Resources,
// Debug, Application, physics ray casts, GUI, Social, the Android bridge, coroutine yields and WWW.
// Values the host would give (device, screen, paths, keys, touches) come from Host. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's runtime classes, with each host-supplied value read from Host; unlike
    /// Unity, Time.timeScale, Application.targetFrameRate and Input.multiTouchEnabled are plain
    /// fields that change nothing here, so deltaTime is never scaled by timeScale.
    /// </summary>
    public sealed class Time
    {
        public static float deltaTime { get { return Host.deltaTime; } }
        public static float time { get { return Host.time; } }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get { return Host.realtime; } }
    }

    public enum KeyCode
    {
        None,
        A,
        D,
        W,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        public static bool multiTouchEnabled = true;

        public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
        public static bool anyKey { get { return Host.keys.Count > 0; } }
        public static int touchCount { get { return Host.touches.Count; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
        /// <summary>
        /// Always zero in this stub, where Unity reports the device's acceleration and the mouse
        /// position.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public sealed class Screen
    {
        public static int width { get { return Host.screenWidth; } }
        public static int height { get { return Host.screenHeight; } }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    public sealed class SystemInfo
    {
        public static DeviceType deviceType { get { return Host.deviceType; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    // The device's language: those the game tells apart, one it does not, and any other.
    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        Japanese,
        Unknown
    }

    public sealed class iPhoneSettings
    {
        public static string systemVersion { get { return Host.iosVersion; } }
    }

    // Kept in memory and written to PlayerPrefs.txt beside the save data, one "key\tvalue" a line.
    public sealed class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] kv = line.Split('\t');
                            if (kv.Length == 2)
                                values[kv[0]] = kv[1];
                        }
                }
                return values;
            }
        }

        private static string FilePath { get { return Path.Combine(Host.dataPath, "PlayerPrefs.txt"); } }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string v) ? v : "";
        }

        /// <summary>
        /// Rewrites the whole file at each changed value, whereas Unity writes PlayerPrefs to disk
        /// on Save or when the application quits.
        /// </summary>
        private static void Set(string key, string value)
        {
            if (Values.TryGetValue(key, out string old) && old == value)
                return;
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values)
                lines.Add(kv.Key + "\t" + kv.Value);
            Directory.CreateDirectory(Host.dataPath);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reload()
        {
            values = null;
        }
    }

    public sealed class Debug
    {
        public static void Log(object message)
        {
            Host.Print(message == null ? "Null" : message.ToString());
        }
    }

    // Text assets from the Resources folder (<path>.txt), prefabs from Host's prefab table, and
    // a blank named placeholder for any other asset (textures).
    public sealed class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(Host.resourcesPath, path + ".txt");
            if (File.Exists(file))
                return new TextAsset { name = Path.GetFileName(path), content = File.ReadAllText(file) };
            if (path.StartsWith("Prefabs/"))
                return Host.Prefab(path.Substring("Prefabs/".Length));
            // A path with no text file and no Prefabs/ prefix gives a blank Texture2D here, where
            // Unity's Resources.Load gives null for an asset it cannot find.
            return new Texture2D { name = Path.GetFileName(path) };
        }
    }

    public sealed class Application
    {
        public static int targetFrameRate = -1;

        public static string dataPath { get { return Directory.CreateDirectory(Host.dataPath).FullName; } }
        /// <summary>
        /// The same folder as dataPath in this stub, and reading dataPath creates it; in Unity the
        /// two paths are different folders.
        /// </summary>
        public static string persistentDataPath { get { return dataPath; } }
        public static RuntimePlatform platform { get { return Host.platform; } }
        public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Host.LoadLevel(levelName);
        }

        public static void OpenURL(string url)
        {
            // Only recorded here; no browser is opened, unlike Unity.
            Host.Record("OpenURL", url);
        }

        public static void Quit()
        {
            // Only records the request and sets a flag; unlike Unity, nothing stops here.
            Host.Record("Application", "Quit");
            Host.quitRequested = true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance);
        }

        // The nearest enabled collider of an active object that the ray meets within distance; as in
        // Unity, objects on layer 2 (Ignore Raycast) are passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            direction.Normalize();
            bool hit = false;
            foreach (Collider c in Host.Colliders())
            {
                if (c.gameObject.layer == 2)
                    continue;
                // Only each collider's axis-aligned bounds are tested, not its shape; a ray that
                // starts inside a box hits it at distance 0, whereas Unity's Raycast does not
                // report colliders the ray starts inside.
                Bounds b = c.bounds;
                if (RayBox(origin, direction, b.min, b.max, out float d) && d <= distance && (!hit || d < hitInfo.hitDistance))
                {
                    hit = true;
                    hitInfo.hitCollider = c;
                    hitInfo.hitDistance = d;
                }
            }
            return hit;
        }

        private static bool RayBox(Vector3 o, Vector3 dir, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-6f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                        return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            distance = near;
            return true;
        }
    }

    // What OnGUI draws this frame is kept as captions for the host; a button answers true once
    // when the host presses its caption.
    public sealed class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Host.guiShown.Add("button " + text);
            if (Host.guiPress != text)
                return false;
            Host.guiPress = null;
            return true;
        }

        public static void Label(Rect position, string text)
        {
            Host.guiShown.Add("label " + text);
        }
    }

    public sealed class Gizmos
    {
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    // The leaderboard service: it records each score it is given and answers that the report
    // failed, as nobody is signed in.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Record("Social.ReportScore", board + " " + score);
            callback(Host.signedIn);
        }
    }

    // iOS local notifications: the stand-in keeps those scheduled and records each, with its date
    // and text; cancelling empties the list.
    public sealed class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody;
    }

    public sealed class NotificationServices
    {
        public static List<LocalNotification> scheduledLocalNotifications = new List<LocalNotification>();

        public static void CancelAllLocalNotifications()
        {
            scheduledLocalNotifications.Clear();
            Host.Print("[LocalNotification] all cancelled");
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            scheduledLocalNotifications.Add(notification);
            Host.Record("LocalNotification", notification.fireDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + notification.alertBody);
        }
    }

    // The Android side: the player activity records each call it gets. Its store never pays by
    // itself: only a test's own call to PayCoinPack sends the payment message the activity would.
    public class AndroidJavaObject : IDisposable
    {
        internal string className;
        private static object coinPackAsked;

        public void Dispose() { }

        public void Call(string methodName, params object[] args)
        {
            // Only records the call; no Java method runs, unlike Unity.
            Host.Record("Android", className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "buyCoin")
                coinPackAsked = args[0];
        }

        public static void PayCoinPack()
        {
            if (coinPackAsked != null)
                GameObject.Find("Main Camera").SendMessage("message", "payload" + coinPackAsked, SendMessageOptions.DontRequireReceiver);
            coinPackAsked = null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public ReturnType GetStatic<ReturnType>(string fieldName)
        {
            object activity = new AndroidJavaObject { className = className + "." + fieldName };
            return (ReturnType)activity;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting { get { return false; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;

        internal override bool keepWaiting { get { return !done; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float until;

        public WaitForSeconds(float seconds)
        {
            until = Host.time + seconds;
        }

        internal override bool keepWaiting { get { return Host.time < until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float current;

        public float progress { get { return current; } }
        internal bool isDone { get { return current >= 1f; } }

        internal override bool keepWaiting { get { return !isDone; } }
    }

    public sealed class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }

    // HTTP through HttpClient; the host names the game asks for reach only what Host.hosts maps
    // them to, and any other host fails as with no network.
    public sealed class WWW : YieldInstruction
    {
        private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        private Task<string> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        private static async Task<string> Send(string url, WWWForm form)
        {
            Uri uri = new Uri(url);
            if (!Host.hosts.TryGetValue(uri.Host, out string target))
                throw new HttpRequestException("Could not resolve host: " + uri.Host);
            Uri mapped = new Uri("http://" + target + uri.PathAndQuery);
            HttpResponseMessage reply = form == null
                ? await client.GetAsync(mapped)
                : await client.PostAsync(mapped, new FormUrlEncodedContent(form.fields));
            reply.EnsureSuccessStatusCode();
            return await reply.Content.ReadAsStringAsync();
        }

        internal bool isDone { get { return request.IsCompleted; } }

        internal override bool keepWaiting { get { return !isDone; } }

        public string text
        {
            get { return isDone && request.Status == TaskStatus.RanToCompletion ? request.Result : ""; }
        }

        public string error
        {
            get
            {
                if (!isDone || request.Status == TaskStatus.RanToCompletion)
                    return null;
                Exception e = request.Exception != null ? request.Exception.GetBaseException() : null;
                return e != null ? e.Message : "request failed";
            }
        }
    }
}
