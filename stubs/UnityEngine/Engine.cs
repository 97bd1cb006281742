// Stand-in for the Unity editor's player loop: scenes, prefabs and assets registered from code, frames of 1/30 s,
// script messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTrigger*2D), coroutines, invokes,
// plain 2D physics (gravity, solid box colliders) and trigger overlaps, keys, the screen print and a reset for tests.
// No rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour mOwner;
            internal string mMethod;
            internal float mDue;
            internal float mRepeat;
        }

        public const float FrameStep = 1 / 30f;

        internal static List<GameObject> mObjects = new List<GameObject>();
        internal static List<GameObject> mToDestroy = new List<GameObject>();
        internal static List<Coroutine> mCoroutines = new List<Coroutine>();
        internal static List<Invocation> mInvokes = new List<Invocation>();
        internal static HashSet<KeyCode> mHeld = new HashSet<KeyCode>(), mDown = new HashSet<KeyCode>(), mUp = new HashSet<KeyCode>();
        internal static List<string> mSounds = new List<string>();
        internal static float mTime;
        internal static int mFrameCount;
        internal static bool mQuit;
        private static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
        private static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();
        private static Dictionary<(Type, string, int), MethodInfo> mMethods = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> mOverlaps = new HashSet<(Collider2D, Collider2D)>();
        private static string mPendingScene;
        private static int mBuilding;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool quit { get { return mQuit; } }

        /// <summary>Forgets every object, scene, asset, key, sound, saved score and timer: a fresh editor.</summary>
        public static void Reset()
        {
            mObjects.Clear();
            mToDestroy.Clear();
            mCoroutines.Clear();
            mInvokes.Clear();
            mHeld.Clear();
            mDown.Clear();
            mUp.Clear();
            mSounds.Clear();
            mScenes.Clear();
            mAssets.Clear();
            mOverlaps.Clear();
            mPendingScene = null;
            mBuilding = 0;
            mTime = 0;
            mFrameCount = 0;
            mQuit = false;
            Time.timeScale = 1;
            Random.mRandom = new System.Random(0);
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Reset();
        }

        /// <summary>Registers a scene: the builder creates its objects, as the scene file would.</summary>
        public static void Scene(string name, Action build)
        {
            mScenes[name] = build;
        }

        /// <summary>Registers a prefab at a path: each Instantiate of it runs the builder for a fresh copy.</summary>
        public static void Prefab(string path, Func<GameObject> build)
        {
            mAssets[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { mBuilder = build };
        }

        internal static Object Load(string path)
        {
            Object asset;
            return mAssets.TryGetValue(path, out asset) ? asset : null;
        }

        internal static GameObject Instantiate(GameObject prefab, Transform parent, Vector3? position, Quaternion rotation)
        {
            // Only prefabs registered with Prefab can be instantiated in this stub, unlike Unity,
            // which also clones objects already in a scene.
            if (prefab == null || prefab.mBuilder == null)
            {
                throw new ArgumentException("only a registered prefab can be instantiated here");
            }
            GameObject clone = null;
            Build(() =>
            {
                clone = prefab.mBuilder();
                clone.name = prefab.name + "(Clone)";
                clone.transform.SetParent(parent, false);
                if (position.HasValue)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation;
                }
            });
            return clone;
        }

        /// <summary>Objects made while building wake up after the whole build, in creation order.</summary>
        private static void Build(Action build)
        {
            mBuilding++;
            try
            {
                build();
            }
            finally
            {
                mBuilding--;
            }
            Sync();
        }

        internal static void LoadScene(string name)
        {
            if (!mScenes.ContainsKey(name))
            {
                // A scene that was not registered throws here, unlike Unity, which logs an error
                // and loads nothing.
                throw new ArgumentException("no scene named " + name);
            }
            mPendingScene = name;
        }

        public static void KeyDown(KeyCode key)
        {
            mHeld.Add(key);
            mDown.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            mHeld.Remove(key);
            mUp.Add(key);
        }

        /// <summary>Runs frames of 1/30 s for that many seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !mQuit; i++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            mFrameCount++;
            mTime += Time.deltaTime;
            List<Collider2D> colliders = mObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.mComponents).OfType<Collider2D>().Where(c => c.enabled).ToList();
            Physics(colliders);
            Triggers(colliders);
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(mb => mb.mOn && !mb.mStarted).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in pending)
                {
                    mb.mStarted = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                if (mb.mOn && mb.mStarted)
                {
                    Call(mb, "Update", null);
                }
            }
            foreach (Invocation invocation in mInvokes.ToList())
            {
                if (mTime >= invocation.mDue && mInvokes.Contains(invocation))
                {
                    if (invocation.mRepeat > 0)
                    {
                        invocation.mDue += invocation.mRepeat;
                    }
                    else
                    {
                        mInvokes.Remove(invocation);
                    }
                    Call(invocation.mOwner, invocation.mMethod, null);
                }
            }
            foreach (Coroutine coroutine in mCoroutines.ToList())
            {
                if (coroutine.Ready)
                {
                    coroutine.Step();
                }
            }
            mCoroutines.RemoveAll(coroutine => coroutine.mDone);
            mDown.Clear();
            mUp.Clear();
            foreach (GameObject go in mToDestroy.ToList())
            {
                DestroyNow(go);
            }
            mToDestroy.Clear();
            if (mPendingScene != null)
            {
                string scene = mPendingScene;
                mPendingScene = null;
                foreach (GameObject go in mObjects.Where(go => go.transform.parent == null && !go.mKeep).ToList())
                {
                    DestroyNow(go);
                }
                Build(mScenes[scene]);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return mObjects.SelectMany(go => go.mComponents).OfType<MonoBehaviour>();
        }

        /// <summary>Brings every script in line with its object: Awake on first activation, then OnEnable/OnDisable.</summary>
        internal static void Sync()
        {
            if (mBuilding > 0)
            {
                return;
            }
            foreach (GameObject go in mObjects.ToList())
            {
                foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.mAwoken && go.activeInHierarchy && !go.mDestroyed)
                    {
                        mb.mAwoken = true;
                        Call(mb, "Awake", null);
                    }
                    bool on = mb.mAwoken && mb.enabled && go.activeInHierarchy && !go.mDestroyed;
                    if (on != mb.mOn)
                    {
                        mb.mOn = on;
                        if (!go.activeInHierarchy)
                        {
                            mb.StopAllCoroutines();
                        }
                        Call(mb, on ? "OnEnable" : "OnDisable", null);
                    }
                }
            }
        }

        private static void DestroyNow(GameObject root)
        {
            if (root.mDestroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Collect(root.transform, all);
            foreach (GameObject go in all)
            {
                go.mDestroyed = true;
            }
            Sync();
            foreach (GameObject go in all)
            {
                foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>())
                {
                    mb.mDestroyed = true;
                    mb.StopAllCoroutines();
                    if (mb.mAwoken)
                    {
                        Call(mb, "OnDestroy", null);
                    }
                }
                mObjects.Remove(go);
            }
            mInvokes.RemoveAll(invocation => invocation.mOwner.gameObject.mDestroyed);
            if (root.transform.parent != null)
            {
                root.transform.parent.mChildren.Remove(root.transform);
            }
        }

        private static void Collect(Transform transform, List<GameObject> all)
        {
            all.Add(transform.gameObject);
            foreach (Transform child in transform.mChildren)
            {
                Collect(child, all);
            }
        }

        /// <summary>Each simulated, non-kinematic body leaves the solid colliders of the others (bodies first), then falls and moves.</summary>
        private static void Physics(List<Collider2D> colliders)
        {
            // Physics moves once per frame by deltaTime, unlike Unity, which steps 2D physics at
            // its fixed timestep (0.02 s by default).
            List<(Collider2D collider, Rigidbody2D body)> solids = colliders.Where(c => !c.isTrigger).Select(c => (collider: c, body: c.Body)).OrderBy(s => s.body == null).ToList();
            foreach (Rigidbody2D body in mObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.mComponents).OfType<Rigidbody2D>().Where(b => b.simulated && !b.isKinematic).ToList())
            {
                foreach ((Collider2D collider, Rigidbody2D body) own in solids.Where(s => s.body == body))
                {
                    foreach ((Collider2D collider, Rigidbody2D body) other in solids.Where(s => s.body != body))
                    {
                        body.PushOut(own.collider, other.collider);
                    }
                }
                body.Fall();
            }
        }

        /// <summary>Each pair of active box colliders that starts, keeps or stops overlapping gets Enter, Stay or Exit on both objects and their bodies.</summary>
        private static void Triggers(List<Collider2D> colliders)
        {
            // Any overlapping pair gets trigger messages here, whether or not either collider is a
            // trigger and whether or not a Rigidbody2D is involved. Unity sends them only when at
            // least one collider is a trigger and a Rigidbody2D is involved, and gives solid pairs
            // collision messages instead.
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = mOverlaps.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, message, b);
                Send(b, message, a);
            }
            foreach ((Collider2D a, Collider2D b) in mOverlaps.Where(pair => !now.Contains(pair)))
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            mOverlaps = now;
        }

        /// <summary>A trigger message reaches the collider's object and the object of the rigidbody it belongs to.</summary>
        private static void Send(Collider2D collider, string methodName, Collider2D other)
        {
            Send(collider.gameObject, methodName, other);
            Rigidbody2D body = collider.Body;
            if (body != null && body.gameObject != collider.gameObject)
            {
                Send(body.gameObject, methodName, other);
            }
        }

        /// <summary>Calls the method on each script of an active object, as SendMessage and the trigger messages do.</summary>
        internal static void Send(GameObject go, string methodName, object value)
        {
            foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy && !go.mDestroyed)
                {
                    Call(mb, methodName, value);
                }
            }
        }

        private static void Call(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo method = Method(mb.GetType(), methodName, value == null ? 0 : 1) ?? (value == null ? null : Method(mb.GetType(), methodName, 0));
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && value is string && parameters[0].ParameterType != typeof(string))
            {
                // A string argument is converted to the method's parameter type here, unlike
                // Unity's SendMessage, which passes the value as given.
                value = Convert.ChangeType(value, parameters[0].ParameterType);
            }
            try
            {
                method.Invoke(mb, parameters.Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        /// <summary>A public or private method of the script's class or its bases, the most derived first.</summary>
        private static MethodInfo Method(Type type, string name, int parameterCount)
        {
            MethodInfo method;
            if (!mMethods.TryGetValue((type, name, parameterCount), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
                }
                mMethods[(type, name, parameterCount)] = method;
            }
            return method;
        }

        /// <summary>A script's exception is printed as the editor's console does, and the frame goes on.</summary>
        internal static void Report(Exception e)
        {
            Console.WriteLine("{0}: {1}\n{2}", e.GetType().Name, e.Message, e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0]);
        }

        /// <summary>The screen: each active object by depth with what it shows, then the sounds played since the last print.</summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject go in mObjects.Where(go => go.transform.parent == null && go.activeSelf))
            {
                Print(go.transform, 0, screen);
            }
            if (mSounds.Count > 0)
            {
                screen.AppendLine("sounds: " + string.Join(", ", mSounds));
                mSounds.Clear();
            }
            return screen.ToString();
        }

        private static void Print(Transform transform, int depth, StringBuilder screen)
        {
            Vector3 p = transform.position;
            screen.Append(new string(' ', depth * 2)).AppendFormat("{0} ({1:0.00}, {2:0.00})", transform.gameObject.name, p.x, p.y);
            float angle = transform.rotation.eulerAngles.z;
            if (angle != 0)
            {
                screen.AppendFormat(" rot {0:0}", angle);
            }
            foreach (Component c in transform.gameObject.mComponents)
            {
                UI.Text text = c as UI.Text;
                UI.Image image = c as UI.Image;
                Animator animator = c as Animator;
                if (text != null && text.enabled)
                {
                    screen.AppendFormat(" \"{0}\"", text.text);
                    if (text.color != Color.white) screen.Append(" " + text.color);
                }
                if (image != null)
                {
                    if (image.fillAmount < 1) screen.AppendFormat(" fill {0:0.00}", image.fillAmount);
                    if (image.sprite != null) screen.Append(" sprite " + image.sprite.name);
                    if (image.color != Color.white) screen.Append(" " + image.color);
                }
                if (c is UI.Slider) screen.AppendFormat(" value {0:0.00}", ((UI.Slider)c).value);
                if (c is UI.Button && !((UI.Button)c).interactable) screen.Append(" not interactable");
                if (animator != null && animator.mState != null) screen.Append(" anim " + animator.mState + (animator.speed != 1 ? " speed " + animator.speed.ToString("0.00") : ""));
                if (c is SpriteRenderer && ((SpriteRenderer)c).material.name != "Sprites-Default") screen.Append(" material " + ((SpriteRenderer)c).material.name);
            }
            screen.AppendLine();
            foreach (Transform child in transform.mChildren.Where(child => child.gameObject.activeSelf))
            {
                Print(child, depth + 1, screen);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is a fixed 1/30 s times timeScale, so Run(1) is 30 frames. In Unity it is the
        /// measured length of the last frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Space, A and D exist in this stub, so Enum.Parse in the key command rejects every
        /// other key name that Unity's KeyCode has.
        /// </summary>
        Space, A, D
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.mDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.mUp.Contains(key); }
    }

    public enum RuntimePlatform
    {
        Android, OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, WindowsWebPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Always reports WindowsEditor here, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        public static void Quit()
        {
            // Sets the flag that stops Run and the command loop. Unity ignores Application.Quit in
            // the editor, which is the platform this stub reports.
            Engine.mQuit = true;
        }
    }

    public static class Resources
    {
        /// A registered asset or prefab; nothing registered gives null for a GameObject and blank art named by the path.
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Engine.Load(path);
            if (asset != null || typeof(T) == typeof(GameObject))
            {
                return asset as T;
            }
            // Unity instead returns null for every missing resource, whatever the type.
            T blank = (T)Activator.CreateInstance(typeof(T));
            blank.name = path;
            return blank;
        }

        public static Object Load(string path)
        {
            return Engine.Load(path);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// Loads at the end of the frame: the old scene's objects go, but those kept by DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
