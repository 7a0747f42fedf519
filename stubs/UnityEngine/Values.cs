// Stand-in for UnityEngine's value types and static helpers (math, colour, time, random, debug, input, settings).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SysMath = System.Math;
using SysRandom = System.Random;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float sqrMagnitude => x * x + y * y + z * z;
        /// <summary>
        /// Any index other than 0 or 1 gives z, and there is no setter; Unity's indexer throws
        /// IndexOutOfRangeException outside 0 to 2 and can be assigned.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDelta || m < 1e-6f ? target : current + d / m * maxDelta;
        }

        public float magnitude => (float)SysMath.Sqrt((double)x * x + (double)y * y + (double)z * z);
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // As in Unity: equal when closer than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double h = degrees * SysMath.PI / 360.0, s = SysMath.Sin(h);
            return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)SysMath.Cos(h));
        }

        // Unity's order: rotate about Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = (float)(SysMath.Atan2(forward.x, forward.z) * 180.0 / SysMath.PI);
            float pitch = (float)(-SysMath.Atan2(forward.y, SysMath.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180.0 / SysMath.PI);
            return Euler(pitch, yaw, 0f);
        }

        public Vector3 eulerAngles
        {
            get
            {
                // Entries of the rotation matrix R = Ry * Rx * Rz.
                double m10 = 2.0 * (x * y + w * z), m11 = 1.0 - 2.0 * (x * x + z * z);
                double cx = SysMath.Sqrt(m10 * m10 + m11 * m11);
                double ex = SysMath.Atan2(-2.0 * (y * z - w * x), cx), ey, ez;
                if (cx > 1e-6)
                {
                    ey = SysMath.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                    ez = SysMath.Atan2(m10, m11);
                }
                else
                {
                    ey = SysMath.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                    ez = 0.0;
                }
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double radians)
        {
            double d = radians * 180.0 / SysMath.PI % 360.0;
            if (d < 0) d += 360.0;
            return d >= 360.0 ? 0f : (float)d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(q x v) + 2 q x (q x v), with q a unit quaternion.
            float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => f < 0f ? -f : f;
        // Unity's comparisons (not Math.Max), so a NaN first argument yields the second.
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public const float PI = (float)SysMath.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Infinity = float.PositiveInfinity;
        public static float Sin(float f) => (float)SysMath.Sin(f);
        public static float Cos(float f) => (float)SysMath.Cos(f);
        public static float Tan(float f) => (float)SysMath.Tan(f);
        /// <summary>
        /// Uses a fixed absolute tolerance of 1e-6, while Unity's scales with the larger magnitude,
        /// so 1000 and 1000.0005 count as equal in Unity but not here.
        /// </summary>
        public static bool Approximately(float a, float b) => Abs(a - b) < 1e-6f;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Abs(t - length);
        }
        public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        static float Repeat(float t, float length)
        {
            float v = t - (float)SysMath.Floor(t / length) * length;
            return v < 0f ? 0f : v > length ? length : v;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
        internal static Color LerpUnclamped(Color c, Color d, float t) =>
            new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        static byte ToByte(float f) => (byte)SysMath.Round(Mathf.Clamp01(f) * 255f);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
        public bool Intersects(Bounds o)
        {
            Vector3 lo = min, hi = max, olo = o.min, ohi = o.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only Default and UI are known until AddLayer adds more, so NameToLayer gives -1 for
        /// Unity's other built-in layers, such as Water, which Unity resolves.
        /// </summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static void AddLayer(string name, int index) => layers[name] = index;
        public static int NameToLayer(string name) => name != null && layers.TryGetValue(name, out int i) ? i : -1;
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) { int i = NameToLayer(n); if (i >= 0) mask |= 1 << i; }
            return mask;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        /// <summary>
        /// Alpha comes from the colour keys' own a values, whereas Unity's Gradient evaluates alpha
        /// from separate alpha keys.
        /// </summary>
        public Color Evaluate(float time)
        {
            GradientColorKey[] k = colorKeys;
            if (k == null || k.Length == 0) return Color.white;
            if (time <= k[0].time) return k[0].color;
            for (int i = 1; i < k.Length; i++)
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    return Color.LerpUnclamped(k[i - 1].color, k[i].color, span > 0f ? (time - k[i - 1].time) / span : 1f);
                }
            return k[k.Length - 1].color;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Settable values that nothing here advances; in Unity deltaTime, time, unscaledDeltaTime
        /// and unscaledTime are read-only and the engine updates them each frame.
        /// </summary>
        public static float deltaTime { get; set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; set; }
        public static float unscaledTime { get; set; }
    }

    public static class Random
    {
        const int DefaultSeed = 0;
        /// <summary>
        /// Starts from a fixed seed, so every run draws the same sequence until InitState is
        /// called, while Unity seeds differently on each launch; a given seed also does not
        /// reproduce Unity's numbers.
        /// </summary>
        static SysRandom rng = new SysRandom(DefaultSeed);

        public static void InitState(int seed) => rng = new SysRandom(seed);

        // [0, 1] with both ends included, 24 bits of resolution.
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : (int)(min - rng.NextInt64(0, (long)min - max));
        }

        // Uniformly distributed unit quaternion (Shoemake).
        public static Quaternion rotation
        {
            get
            {
                double u1 = rng.NextDouble(), u2 = 2 * SysMath.PI * rng.NextDouble(), u3 = 2 * SysMath.PI * rng.NextDouble();
                double s1 = SysMath.Sqrt(1 - u1), s2 = SysMath.Sqrt(u1);
                return new Quaternion((float)(s1 * SysMath.Sin(u2)), (float)(s1 * SysMath.Cos(u2)),
                    (float)(s2 * SysMath.Sin(u3)), (float)(s2 * SysMath.Cos(u3)));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Console.Out.WriteLine("warning: " + (message?.ToString() ?? "Null"));
        public static void LogException(Exception e) => LogError(e);
        public static void LogError(object message) => Console.Out.WriteLine("error: " + (message?.ToString() ?? "Null"));
    }

    public static class Application
    {
        public static Action OnQuit;
        public static bool IsQuitting { get; set; }

        public static void Quit()
        {
            IsQuitting = true;
            OnQuit?.Invoke();
        }

        /// <summary>
        /// Taken from GAME_DATA_DIR or a Game folder under local application data, and created on
        /// each read; Unity's path is set by the platform and the project settings.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Six fixed levels, starting at the last; in Unity the names and the starting level come
        /// from the project's quality settings.
        /// </summary>
        static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = names.Length - 1;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = SysMath.Clamp(index, 0, names.Length - 1);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, while Unity reports the current window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Input
    {
        static int buttonsDown;

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 32 && (buttonsDown & (1 << button)) != 0;

        public static void SetMouseDown(int button, Vector3 position)
        {
            mousePosition = position;
            if (button >= 0 && button < 32) buttonsDown |= 1 << button;
        }

        public static void EndFrame() => buttonsDown = 0;
    }
}
