// Stand-in for Unity's value types and math helpers (not the engine itself): only what the scripts use.
using System;

namespace UnityEngine {

  /// <summary>
  /// Imitates Unity's vectors, Rect, Color, Mathf and Random with plain fields and operators.
  /// Quaternion keeps the Euler angles as they were set, so eulerAngles can read back negative or
  /// above 360, while Unity returns 0 to 360. Float Random.Range never returns max, while Unity's
  /// can.
  /// </summary>
  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
    public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float k) { return new Vector2(a.x * k, a.y * k); }
    public static Vector2 operator *(float k, Vector2 a) { return a * k; }
    public static Vector2 operator /(Vector2 a, float k) { return new Vector2(a.x / k, a.y / k); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0f) { }
    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
    public static Vector3 operator *(float k, Vector3 a) { return a * k; }
    public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
  }

  /// <summary>Keeps its Euler angles, in degrees.</summary>
  public struct Quaternion {
    public Vector3 eulerAngles;
    public static Quaternion Euler(Vector3 angles) { return new Quaternion { eulerAngles = angles }; }
    public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
  }

  /// <summary>A screen rectangle; y runs down from the top.</summary>
  public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
    public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    public override string ToString() { return string.Format("(x:{0:0}, y:{1:0}, width:{2:0}, height:{3:0})", x, y, width, height); }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
    public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
  }

  public static class Mathf {
    public static float Abs(float f) { return Math.Abs(f); }
    public static float Atan(float f) { return (float)Math.Atan(f); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    public static float Round(float f) { return (float)Math.Round(f); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
  }

  public static class Random {
    static readonly System.Random source = new System.Random();

    /// <summary>The int form leaves out max.</summary>
    public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }
    public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
  }
}
