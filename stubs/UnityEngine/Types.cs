// Stands in for the Unity engine: its maths, time, saved settings, input, application and web
// download types, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / way.magnitude);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Approximate, as in Unity.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// Can never return max, since NextDouble stays below 1; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Kept in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode
    {
        M
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Scenes are not written here: a load records and prints the scene asked for; OpenURL records
    /// and prints the address, as there is no browser.
    /// </summary>
    public static class Application
    {
        public static string identifier = "", companyName = "";

        public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(index.ToString());

        public static AsyncOperation LoadLevelAsync(string name)
        {
            EngineHost.RequestedScene = name;
            Console.WriteLine("Load scene " + name);
            return new AsyncOperation();
        }

        /// <summary>
        /// Sends OnApplicationQuit at once to scripts on active objects and only flags EngineHost
        /// to end its Run loop; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            foreach (var behaviour in EngineHost.Behaviours())
                EngineHost.Call(behaviour, "OnApplicationQuit");
            EngineHost.Quitting = true;
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenedURL = url;
            Console.WriteLine("Open URL " + url);
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal readonly byte[] data;

        internal Texture2D(byte[] data) => this.data = data;
    }

    /// <summary>
    /// A real HTTP GET, done when constructed. Header names are upper case, as in Unity; on failure
    /// there are none.
    /// </summary>
    public class WWW
    {
        public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        public readonly Texture2D texture;

        /// <summary>
        /// Blocks until the reply arrives or fails; Unity's WWW downloads in the background and is
        /// read once it is done.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using var client = new HttpClient();
                using var reply = client.GetAsync(url).Result;
                foreach (var header in reply.Headers.Concat(reply.Content.Headers))
                    responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                texture = new Texture2D(reply.Content.ReadAsByteArrayAsync().Result);
            }
            catch (Exception)
            {
                responseHeaders.Clear();
            }
        }
    }
}
