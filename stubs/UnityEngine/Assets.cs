// Stand-in for the Unity engine's assets and storage the game's scripts use: Sprite, Texture2D,
// PlayerPrefs (kept in one file), Resources.LoadAll (JSON prefabs beside the assembly) and WWW
// (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A blank placeholder image known by its name.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Rect and pivot are ignored here. Unity cuts the sprite from that rectangle of the
        /// texture and places its pivot there.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = "" };
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public static class PlayerPrefs
    {
        /// <summary>The file's path: PLAYERPREFS_FILE, or a file in the user's local data folder.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.json");

        static Dictionary<string, JsonElement> values;

        /// <summary>Host: forget the values in memory, so the next use reads the file again.</summary>
        public static void Unload() => values = null;

        static Dictionary<string, JsonElement> Values =>
            values ??= File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();

        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        /// <summary>Every Resources/PATH/*.json beside the assembly, by file name: one prefab a file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal).Select(Load<T>).ToArray();
        }

        static T Load<T>(string file) where T : Object
        {
            EngineHost.loadingAsset = true;
            try
            {
                Component component = new GameObject(Path.GetFileNameWithoutExtension(file)).AddComponent(typeof(T));
                using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
                foreach (JsonProperty property in json.RootElement.EnumerateObject())
                {
                    FieldInfo field = typeof(T).GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    field.SetValue(component, Read(property.Value, field.FieldType));
                }
                return (T)(Object)component;
            }
            finally
            {
                EngineHost.loadingAsset = false;
            }
        }

        static object Read(JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(Sprite)) return new Sprite { name = value.GetString() };
            if (type.IsEnum) return Enum.Parse(type, value.GetString());
            if (type == typeof(Color32))
            {
                byte[] c = value.EnumerateArray().Select(e => e.GetByte()).ToArray();
                return new Color32(c[0], c[1], c[2], c[3]);
            }
            return value.Deserialize(type);
        }
    }

    /// <summary>A real HTTP GET through http_proxy when set, done within the frame that makes it.</summary>
    public class WWW
    {
        readonly byte[] bytes = new byte[0];

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
            try
            {
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// isDone is always true here because the request finished in the constructor. Unity's WWW
        /// reports false until its download completes.
        /// </summary>
        public bool isDone => true;
        public string error { get; }
        public string text => Encoding.UTF8.GetString(bytes);

        // A PNG's size is read from its header; other bytes give an empty texture.
        public Texture2D texture => bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G'
            ? new Texture2D(BigEndian(16), BigEndian(20))
            : new Texture2D(0, 0);

        int BigEndian(int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}
