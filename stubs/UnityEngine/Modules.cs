// Stand-in for the Unity engine's modules (saved settings, audio, physics, cameras, input and
// debug drawing), with only the members that the game's scripts call. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float minDistance = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        /// <summary>
        /// Plays nothing, whereas Unity plays the clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    /// <summary>
    /// Moved by the engine's frame while it is not kinematic.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.all.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The screen point is ignored, so the ray always runs along the camera's forward;
            // Unity aims it through that point.
            return new Ray(transform.position, transform.forward);
        }
    }

    public static class Input
    {
        /// <summary>
        /// Always zero, whereas Unity gives the pointer's screen position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public class Collider2D : Behaviour
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// There are no 2D colliders here, so nothing is hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            return new RaycastHit2D();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>
    /// Keeps what was drawn, for the host to show.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;
        public static List<string> drawn = new List<string>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            drawn.Add("line " + from + " " + to);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            drawn.Add("sphere " + center + " " + radius);
        }
    }
}
