// Stands in for UnityEngine: value types, input, the camera, 2D physics, sprites, sound.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    /// <summary>
    /// A zero vector becomes NaN here; Unity sets a vector too small to normalize to zero.
    /// </summary>
    public void Normalize() => this *= 1f / MathF.Sqrt(x * x + y * y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal float angle; // about z, in degrees

    public static Quaternion identity => default;
}

public static class Random
{
    static readonly System.Random random = new();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    public static int Range(int min, int max) => random.Next(min, max);

    public static Vector3 insideUnitSphere
    {
        get
        {
            var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
            return v * (Range(0f, 1f) / MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z));
        }
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at one 0.02 s step here, where Unity reports the real frame time.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public enum KeyCode
{
    Space,
    Mouse0
}

public static class Input
{
    public static Vector3 mousePosition;
    public static KeyCode? down; // set by the host for one step

    public static bool GetKeyDown(KeyCode key) => down == key;

    public static bool GetMouseButtonDown(int button) => down == KeyCode.Mouse0 + button;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class SerializeField : Attribute;

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored; Unity adds the required component when this one is added.
    /// </summary>
    public RequireComponent(Type type)
    {
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

    // Orthographic, size 5, on a 1920 x 1080 screen centred on the camera.
    public Vector3 ScreenToWorldPoint(Vector3 position) =>
        transform.position + new Vector3((position.x - 960f) / 108f, (position.y - 540f) / 108f, position.z);
}

public enum RigidbodyConstraints2D
{
    None,
    FreezeRotation
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;
    public float gravityScale = 1f;
    public RigidbodyConstraints2D constraints;
    Vector2 force;

    public Vector2 position => transform.position;

    public void AddForce(Vector2 force) => this.force += force;

    /// <summary>
    /// Constraints and colliders play no part here, unlike in Unity: FreezeRotation does not stop
    /// angularVelocity, and nothing collides.
    /// </summary>
    internal void Simulate()
    {
        velocity += (force + new Vector2(0f, -9.81f) * gravityScale) * Time.deltaTime;
        force = default;
        transform.position += (Vector3)(velocity * Time.deltaTime);
        transform.rotation.angle += angularVelocity * Time.deltaTime;
    }
}

public class Collider2D : Component
{
    public bool enabled = true;
    public Vector2 offset;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size;
}

public class PolygonCollider2D : Collider2D;

public class Collision2D
{
    public GameObject gameObject;
}

public class Sprite : Object;

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioClip : Object;

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
}

public class ParticleSystem : Component
{
    internal bool emitting = true;

    public EmissionModule emission => new() { system = this };

    public void Play() => Console.WriteLine("particles " + gameObject.name);

    public struct EmissionModule
    {
        internal ParticleSystem system;

        public bool enabled
        {
            get => system.emitting;
            set => system.emitting = value;
        }
    }
}
