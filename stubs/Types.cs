// Stand-in for the game engine's plain types and services (UnityEngine): maths, components that
// hold state, prefs in memory, time, audio, the application, sign-in and web requests. No renderer,
// sound or physics: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>Rotates v by the normalised quaternion: v + w·t + u×t, with t = 2·(u×v).</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n == 0f) return v;
            var u = new Vector3(q.x / n, q.y / n, q.z / n);
            var t = Vector3.Cross(u, v) * 2f;
            return v + t * (q.w / n) + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static readonly Color white = new Color(1f, 1f, 1f), blue = new Color(0f, 0f, 1f), magenta = new Color(1f, 0f, 1f);
        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int RandomRange(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
    }

    /// <summary>Saved in memory: a missing key reads as 0 or "".</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> All = new SortedDictionary<string, object>();
        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key) => All.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => All.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => All[key] = value;
        public static void SetString(string key, string value) => All[key] = value;
        public static void DeleteKey(string key) => All.Remove(key);
        public static void DeleteAll() => All.Clear();
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    /// <summary>An Android player unless the host sets another; what it is asked is reported.</summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void OpenURL(string url) => Engine.Log("[engine] OpenURL " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static void Quit()
        {
            Engine.Log("[engine] Quit");
            Engine.Quit = true;
        }
    }

    /// <summary>Sign-in: nobody is signed in unless the host says so.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static void ShowLeaderboardUI() => Engine.Log("[engine] ShowLeaderboardUI");
    }

    public class LocalUser
    {
        public bool authenticated;
    }

    /// <summary>Nothing is loaded, so nothing is unloaded.</summary>
    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Gizmos draw in the editor only; with no renderer here they draw nothing.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>A real HTTP GET (HttpClient, which follows the standard proxy settings).</summary>
    public class WWW
    {
        readonly Task<string> request;
        public WWW(string url) { request = new HttpClient().GetStringAsync(url); }
        public bool isDone => request.IsCompleted;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : null;
    }

    public class Material : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { public float length; }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// PlayOneShot and PlayClipAtPoint ignore their arguments and play nothing, and isPlaying
        /// stays as it was. In Unity, PlayOneShot plays the clip on this source, and
        /// PlayClipAtPoint creates a temporary object that plays the clip at the given position.
        /// </summary>
        public void PlayOneShot(AudioClip sound) { }
        public static void PlayClipAtPoint(AudioClip sound, Vector3 position) { }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger is stored as a bool set to true and stays true until SetBool sets it false. In
        /// Unity, a trigger resets itself once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class Animation : Component
    {
        public AnimationClip clip;
        public string playing;

        /// <summary>Plays a clip that this Animation holds; another name is an error.</summary>
        public bool Play(string animation)
        {
            if (clip == null || clip.name != animation)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            playing = animation;
            return true;
        }
    }

    public class ParticleSystem : Component { public float duration = 5f; }
    public class EllipsoidParticleEmitter : Component { public bool emit; }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 force;
        /// <summary>
        /// AddForce only adds to the force field and moves nothing. Unity applies the force to the
        /// body in its physics step and keeps no such running total.
        /// </summary>
        public void AddForce(Vector3 added) => force = force + added;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class CharacterController : Collider { }

    public class Renderer : Component { public Material material; }

    public class SpriteRenderer : Renderer
    {
        public int sortingOrder;
        public string sortingLayerName;
    }
}

namespace UnityEngine.UI
{
    /// <summary>UI parts keep their state; Image and Text have the colour whose alpha tweens change.</summary>
    public class Graphic : Component
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic { public float fillAmount = 1f; }
    public class Text : Graphic { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
    public class Toggle : Component { public bool isOn; }
    public class Scrollbar : Component { public float value; }
    public class InputField : Component { public string text = ""; }
}
