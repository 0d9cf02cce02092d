// Stand-in for Unity's value types (UnityEngine): vectors, rects, bounds, colours, Mathf and
// Random, with the operators that src/ uses.
namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

/// <summary>
/// No == operator is defined here, so comparisons use exact Equals, whereas Unity's Vector3 ==
/// treats vectors within about 1e-5 as equal.
/// </summary>
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
}

// Euler angles, kept and not applied.
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 size { get { return new Vector2(width, height); } }
	public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
}

public struct Bounds {
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	public bool Contains(Vector3 p) {
		return Mathf.Abs(p.x - center.x) <= Mathf.Abs(size.x) / 2 && Mathf.Abs(p.y - center.y) <= Mathf.Abs(size.y) / 2 && Mathf.Abs(p.z - center.z) <= Mathf.Abs(size.z) / 2;
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0); } }
}

public struct Color32 {
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static implicit operator Color32(Color c) {
		return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
	}
	public static Color32 Lerp(Color32 a, Color32 b, float t) {
		t = Mathf.Clamp01(t);
		return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
	}
	static byte Byte(float f) { return (byte)System.Math.Round(Mathf.Clamp01(f) * 255); }
}

public static class Mathf {
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static float Abs(float f) { return System.Math.Abs(f); }
	public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
	public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}

public static class Random {
	static System.Random random = new System.Random();
	// The upper bound is exclusive for ints, inclusive for floats.
	public static int Range(int min, int max) { return random.Next(min, max); }
	/// <summary>
	/// NextDouble stays below 1, so this never returns max, while Unity's float Range can.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

}
