// Stand-in for the Unity engine's data types (plain stand-in, written from the game's callers):
// Sprite, Texture2D (real pixel storage, no GPU), JsonUtility, inspector attributes, Social.localUser
// and the Android bridge (AndroidJavaClass/AndroidJavaObject) as a tiny fake device.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect;
        public Rect textureRect;
        public Texture2D texture;

        /// <summary>A sprite showing <paramref name="rect"/> of <paramref name="texture"/>; name it via <c>name</c>.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, textureRect = rect };
    }

    /// <summary>Pixels stored row by row from the bottom-left, as Unity; Apply does nothing (no GPU).</summary>
    public class Texture2D : Object
    {
        public readonly int width, height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture2D.GetPixels: block out of the texture's bounds");
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture");
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge in this stub. Unity instead
        /// clamps or repeats them according to the texture's wrap mode, which is Repeat by default.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public void Apply() { }
    }

    public static class JsonUtility
    {
        /// <summary>Fills the public fields of a new T from a flat JSON object: numbers, strings, bools.
        /// Unknown keys are ignored, missing keys leave the defaults.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            object result = Activator.CreateInstance(typeof(T), true);
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    // Only public fields are looked up, and nested objects and arrays are skipped.
                    // Unity's JsonUtility also fills fields marked SerializeField, nested
                    // serializable types, arrays and lists.
                    FieldInfo f = typeof(T).GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (f == null) continue;
                    JsonElement v = p.Value;
                    Type t = f.FieldType;
                    if (t == typeof(string) && (v.ValueKind == JsonValueKind.String || v.ValueKind == JsonValueKind.Null))
                        f.SetValue(result, v.GetString());
                    else if (t == typeof(bool) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False))
                        f.SetValue(result, v.GetBoolean());
                    else if (v.ValueKind == JsonValueKind.Number && t.IsEnum)
                        f.SetValue(result, Enum.ToObject(t, v.GetInt64()));
                    else if (v.ValueKind == JsonValueKind.Number && t.IsPrimitive && t != typeof(bool) && t != typeof(char))
                        f.SetValue(result, Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return (T)result;
        }
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// This stub discards the bounds, unlike Unity, whose RangeAttribute keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>The stand-in's local player is signed in.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser { public bool authenticated => true; }
        static readonly ILocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
    }

    /// <summary>A handle on an object of the stand-in Android device: the activity, its package manager,
    /// the installed-package list (empty) and its entries. Unknown members throw.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string javaClass;
        object value;

        /// <summary>
        /// The class name is kept, but the arguments are ignored and no Java object is made. Unity
        /// instead calls the Java constructor with these arguments.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { javaClass = className; }
        static AndroidJavaObject Of(string className, object value) => new AndroidJavaObject(className) { value = value };

        /// <summary>Package names the stand-in device has installed: none.</summary>
        static readonly List<string> installedPackages = new List<string>();

        public T GetStatic<T>(string field)
        {
            if (javaClass == "com.unity3d.player.UnityPlayer" && field == "currentActivity")
                return (T)(object)Of("android.app.Activity", null);
            throw Missing(field);
        }

        public T Get<T>(string field)
        {
            if (javaClass == "android.content.pm.PackageInfo" && field == "packageName") return (T)value;
            throw Missing(field);
        }

        public T Call<T>(string method, params object[] args)
        {
            switch (javaClass + "." + method)
            {
                case "android.app.Activity.getPackageManager":
                    return (T)(object)Of("android.content.pm.PackageManager", null);
                case "android.content.pm.PackageManager.getInstalledPackages":
                    return (T)(object)Of("java.util.List", installedPackages);
                case "java.util.List.size":
                    return (T)(object)((List<string>)value).Count;
                case "java.util.List.get":
                    return (T)(object)Of("android.content.pm.PackageInfo", ((List<string>)value)[(int)args[0]]);
            }
            throw Missing(method);
        }

        Exception Missing(string member) =>
            new InvalidOperationException("stand-in Android device: no " + javaClass + "." + member);

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which releases the underlying Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
