// Stand-in for the Unity engine, written from what the scripts and the player call:
// vectors, rotations about z, colours and random numbers.
namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => (float)System.Math.Sqrt(x * x + y * y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    internal static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        var toTarget = target - current;
        var distance = toTarget.magnitude;
        return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
    }

    public static Vector2 Reflect(Vector2 direction, Vector2 normal)
    {
        return direction - normal * (2 * Dot(direction, normal));
    }
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Rotations here are about z alone: x and y are not used.
    public static Quaternion Euler(float x, float y, float z)
    {
        var half = z * System.Math.PI / 360;
        return new Quaternion(0, 0, (float)System.Math.Sin(half), (float)System.Math.Cos(half));
    }

    public Vector3 eulerAngles => new Vector3(0, 0, (float)((System.Math.Atan2(z, w) * 360 / System.Math.PI + 360) % 360));

    // Turns the short way from a to b.
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        var from = a.eulerAngles.z;
        var turn = ((b.eulerAngles.z - from) % 360 + 540) % 360 - 180;
        return Euler(0, 0, from + turn * System.Math.Clamp(t, 0, 1));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        // v + w·t + u × t, with u the vector part and t = 2 u × v
        float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
        return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
    }

    internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

    // A zero rotation becomes the identity.
    internal Quaternion Normalized()
    {
        var length = (float)System.Math.Sqrt(x * x + y * y + z * z + w * w);
        return length == 0 ? identity : new Quaternion(x / length, y / length, z / length, w / length);
    }
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / System.Math.PI);

    public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
}

public static class Random
{
    static readonly System.Random generator = new System.Random();

    // a..b-1; with a > b, a value between b+1 and a.
    public static int Range(int a, int b)
    {
        return a < b ? generator.Next(a, b) : a > b ? generator.Next(b + 1, a + 1) : a;
    }

    public static float Range(float a, float b)
    {
        return a + (b - a) * (float)generator.NextDouble();
    }
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color black => new Color(0, 0, 0, 1);
    public static Color white => new Color(1, 1, 1, 1);
}
