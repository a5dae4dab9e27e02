// Stand-in for the Unity engine, with only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine;

public class Object
{
    public static implicit operator bool(Object o) => o != null;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
}

public class GameObject : Object
{
    readonly List<Component> components = new List<Component>();
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public Transform transform => GetComponent<Transform>();

    /// <summary>
    /// The name is ignored, unlike Unity, which keeps it as the object's name.
    /// </summary>
    public GameObject(string name)
    {
        AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Activating an object sends no OnEnable here, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        var leaving = PlayerLoop.Active().Where(s => s.awake).ToList();
        activeSelf = value;
        foreach (var script in leaving.Where(s => !s.gameObject.activeInHierarchy))
        {
            script.coroutines.Clear();
            script.Send("OnDisable");
        }
    }
}

public class MonoBehaviour : Component
{
    internal bool awake, started;
    internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

    public MonoBehaviour()
    {
        PlayerLoop.scripts.Add(this);
    }

    /// <summary>
    /// Every coroutine is resumed once per frame whatever it yields, unlike Unity, which waits on
    /// yielded instructions such as WaitForSeconds.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        coroutines.Add(routine);
        Resume(routine);
    }

    internal void Resume(IEnumerator routine)
    {
        if (!routine.MoveNext())
        {
            coroutines.Remove(routine);
        }
    }

    internal void Send(string message)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

public static class PlayerLoop
{
    internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    internal static IEnumerable<MonoBehaviour> Active() => scripts.ToList().Where(s => s.gameObject.activeInHierarchy);

    /// <summary>
    /// Calls no Update, unlike Unity, which calls Update on every active script each frame.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var waiting = scripts.SelectMany(s => s.coroutines.Select(r => (s, r))).ToList();
        foreach (var script in Active().Where(s => !s.awake))
        {
            script.awake = true;
            script.Send("Awake");
        }
        foreach (var script in Active().Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        foreach (var (script, routine) in waiting.Where(w => w.s.coroutines.Contains(w.r)))
        {
            script.Resume(routine);
        }
        foreach (var script in Active())
        {
            script.Send("LateUpdate");
        }
        Input.anyKeyDown = false;
    }
}

public enum TextureFormat
{
    RGBA32
}

public class Texture2D : Object
{
    byte[] data;
    public int width, height;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// The format and mipChain arguments are ignored.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
    {
    }

    public bool LoadImage(byte[] data)
    {
        try
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            (width, height, this.data) = (image.Width, image.Height, image.Data);
            return true;
        }
        catch (System.Exception)
        {
            width = height = 8;
            return false;
        }
    }

    public Color GetPixel(int x, int y)
    {
        int i = ((height - 1 - y) * width + x) * 4;
        return new Color(data[i] / 255f, data[i + 1] / 255f, data[i + 2] / 255f, data[i + 3] / 255f);
    }
}

public record Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
{
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite(texture, rect, pivot, pixelsPerUnit);
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        string file = Application.dataPath + "/Resources/" + path + ".png";
        if (!File.Exists(file))
        {
            return null;
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(file));
        return texture as T;
    }
}

public class WWW : System.IDisposable
{
    readonly byte[] bytes;
    /// <summary>
    /// The whole file is read in the constructor, so the request is done at once, unlike Unity's
    /// WWW, which downloads in the background.
    /// </summary>
    public bool isDone => true;
    public string error;

    public WWW(string url)
    {
        try
        {
            bytes = File.ReadAllBytes(url.StartsWith("file:") ? new System.Uri(url).LocalPath : url);
        }
        catch (System.Exception e)
        {
            error = e.Message;
        }
    }

    public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);

    public void Dispose() { }
}

public record struct Rect(float x, float y, float width, float height);

public record struct Vector2(float x, float y);

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new Color(1, 1, 1, 1);

    public static Color Lerp(Color a, Color b, float t)
    {
        t = System.Math.Clamp(t, 0, 1);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

public static class Application
{
    public static string dataPath = "./Assets";
    public static string streamingAssetsPath => dataPath + "/StreamingAssets";
}

public static class Time
{
    public static float deltaTime;
}

public static class Input
{
    public static bool anyKeyDown;
}

public static class Screen
{
    /// <summary>
    /// The screen size is fixed, unlike Unity, which reports the actual screen.
    /// </summary>
    public static int width = 1920, height = 1080;
}

public static class AudioListener
{
    public static float volume = 1;
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
    public static void LogError(object message) => System.Console.Error.WriteLine(message);
}
