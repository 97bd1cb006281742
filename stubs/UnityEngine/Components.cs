// Stand-in for UnityEngine's components and services that the scripts call: 2D colliders as axis-aligned boxes,
// a rigidbody that falls with gravity and is pushed out of solid colliders, animator, sprite renderer, camera,
// blank art (Material, Sprite, AudioClip), sounds kept for the screen print, JsonUtility and Social.
using System;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

        /// The rigidbody this collider belongs to: its object's or its nearest parent's.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 overlap = Overlap(other);
            return overlap.x > 0 && overlap.y > 0;
        }

        /// How deep the two boxes overlap on each axis (not above zero: apart).
        internal Vector2 Overlap(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = Vector3.Scale(transform.lossyScale, Size), sb = Vector3.Scale(other.transform.lossyScale, other.Size);
            return new Vector2((Math.Abs(sa.x) + Math.Abs(sb.x)) / 2 - Math.Abs(a.x - b.x), (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2 - Math.Abs(a.y - b.y));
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
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }

        public void WakeUp()
        {
        }

        /// Leaves a solid collider the shorter way: pushed up it stops falling, pushed down it stops rising.
        internal void PushOut(Collider2D own, Collider2D other)
        {
            Vector2 overlap = own.Overlap(other);
            if (overlap.x <= 0 || overlap.y <= 0)
            {
                return;
            }
            Vector3 a = own.transform.position, b = other.transform.position;
            if (overlap.x < overlap.y)
            {
                transform.position += new Vector3(a.x < b.x ? -overlap.x : overlap.x, 0);
            }
            else if (a.y < b.y)
            {
                transform.position += new Vector3(0, -overlap.y);
                velocity.y = Math.Min(velocity.y, 0);
            }
            else
            {
                transform.position += new Vector3(0, overlap.y);
                velocity.y = Math.Max(velocity.y, 0);
            }
        }

        /// Gravity (9.81 down) joins the velocity, and the velocity moves the body.
        internal void Fall()
        {
            velocity.y -= 9.81f * Time.deltaTime;
            transform.position += (Vector3)(velocity * Time.deltaTime);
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
