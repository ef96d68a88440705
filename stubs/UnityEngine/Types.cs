// Unity 引擎的替身（stand-in for Unity）：只有游戏脚本调用的成员。
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 to = target - current;
            float distance = (float)Math.Sqrt(to.x * to.x + to.y * to.y);
            if (distance <= maxDistanceDelta || distance == 0)
                return target;
            return current + to * (maxDistanceDelta / distance);
        }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float minInclusive, float maxInclusive)
        {
            // The maximum is never returned here, because NextDouble is below 1, while Unity's
            // float Range includes it.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        //由宿主每帧送来
        internal static Touch? touch;
        public static int touchCount { get { return touch == null ? 0 : 1; } }
        /// <summary>
        /// The index is ignored and at most one touch exists. Unity throws for an index past
        /// touchCount, while here any index gives the touch, and with none, Value throws
        /// InvalidOperationException.
        /// </summary>
        public static Touch GetTouch(int index) { return touch.Value; }
    }

    public static class Screen
    {
        /// <summary>
        /// This is fixed at 1080 by 1920 here, not the real screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        //读取构建旁边的 Resources 文件夹（由 src/Resources 复制而来），无需后缀
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] found = path == "" || !Directory.Exists(folder) ? new string[0] : Directory.GetFiles(folder, path + ".*");
            if (found.Length == 0)
                return null;
            // A TextAsset is always built, so any other T gives null, whereas Unity's Load returns
            // other asset types.
            return new TextAsset { name = path, text = File.ReadAllText(found[0]) } as T;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //帧末才生效
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        System.Collections.Generic.List<UnityAction> calls = new System.Collections.Generic.List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
