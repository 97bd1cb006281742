// Stand-in for UnityEngine's components and services that the scripts call: 2D colliders as axis-aligned boxes,
// a rigidbody that keeps its velocity (no gravity, no collision response), animator, sprite renderer, camera,
// blank art (Material, Sprite, AudioClip), sounds kept for the screen print, JsonUtility and Social.
using System;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = Vector3.Scale(transform.lossyScale, Size), sb = Vector3.Scale(other.transform.lossyScale, other.Size);
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size { get { return size; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;

        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }

        public void WakeUp()
        {
        }
    }

    public class Animator : Behaviour
    {
        internal string mState;
        public float speed = 1;

        public void Play(string stateName)
        {
            mState = stateName;
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Material material = new Material { name = "Sprites-Default" };
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        /// No sound device: the clip's name is kept for the screen print.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Engine.mSounds.Add(clip.name);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, mOptions);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), mOptions);
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}
