// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform (every one a RectTransform),
// Behaviour and MonoBehaviour with coroutines and invokes. The messages and the frame loop are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects tracked in Engine's lists: the public GameObject constructor registers the
    /// object and makes a RectTransform its component 0, transforms compose position, rotation and
    /// scale up the parent chain, and coroutines and invokes are queued in Engine, with SetActive,
    /// AddComponent, SetParent and enabled calling Engine.Sync.
    /// </summary>
    public class Object
    {
        internal bool mDestroyed;

        public string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive)
            {
                return aLive == bLive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns just the name, whereas Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Each overload casts to GameObject, so passing a component throws InvalidCastException
        /// here, whereas Unity clones the component's GameObject and returns the clone's matching
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, null, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, parent, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, null, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            // A component throws InvalidCastException here, whereas Unity's Destroy removes just
            // that component.
            Engine.mToDestroy.Add((GameObject)obj);
        }

        /// <summary>
        /// A component throws here, whereas Unity applies DontDestroyOnLoad to the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).mKeep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Func<GameObject> mBuilder;
        internal bool mActive = true;
        internal bool mKeep;
        /// <summary>
        /// Any string can be assigned here, whereas Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            mComponents.Add(new RectTransform { mGameObject = this });
            if (inScene)
            {
                Engine.mObjects.Add(this);
            }
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            mActive = value;
            Engine.Sync();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.mGameObject = this;
            mComponents.Add(component);
            Engine.Sync();
            return component;
        }

        public T GetComponent<T>()
        {
            return mComponents.OfType<T>().FirstOrDefault();
        }

        /// Finds an active object by name, or by a path "Root/Child".
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new char[] { '/' }, 2);
            foreach (GameObject go in Engine.mObjects)
            {
                if (go.name == parts[0] && go.activeInHierarchy)
                {
                    Transform found = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                    if (found && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public string tag { get { return mGameObject.tag; } }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(mGameObject.mComponents.OfType<T>());
            foreach (Transform child in transform.mChildren)
            {
                if (child.gameObject.activeSelf)
                {
                    found.AddRange(child.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Transform mParent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return mParent; } }
        public int childCount { get { return mChildren.Count; } }

        internal Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
            set { localPosition = mParent == null ? value : Vector3.Scale(Inverse(mParent.lossyScale), Quaternion.Inverse(mParent.rotation) * (value - mParent.position)); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        private static Vector3 Inverse(Vector3 scale)
        {
            return new Vector3(scale.x == 0 ? 0 : 1 / scale.x, scale.y == 0 ? 0 : 1 / scale.y, scale.z == 0 ? 0 : 1 / scale.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// With worldPositionStays only position and rotation are kept; localScale stays unchanged,
        /// so world scale shifts under a scaled parent, whereas Unity also adjusts localScale.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Engine.Sync();
        }

        /// Finds a child by name, or a descendant by a path "A/B".
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.mChildren.FirstOrDefault(child => child.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                mEnabled = value;
                Engine.Sync();
            }
        }
    }

    public class WaitForSeconds
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mDone;
        private int mFrame;
        private float mWaitUntil;
        private Coroutine mWaitFor;

        internal bool Ready { get { return !mDone && Engine.mFrameCount > mFrame && Engine.mTime >= mWaitUntil && (mWaitFor == null || mWaitFor.mDone); } }

        /// Runs the routine up to its next yield and keeps what it waits for.
        internal void Step()
        {
            try
            {
                if (!mRoutine.MoveNext())
                {
                    mDone = true;
                    return;
                }
            }
            catch (Exception e)
            {
                mDone = true;
                Engine.Report(e);
                return;
            }
            mFrame = Engine.mFrameCount;
            WaitForSeconds wait = mRoutine.Current as WaitForSeconds;
            mWaitUntil = wait == null ? 0 : Engine.mTime + wait.mSeconds;
            mWaitFor = mRoutine.Current as Coroutine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mOn, mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { mOwner = this, mRoutine = routine };
            Engine.mCoroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// Stops the coroutines this behaviour started from the iterator method of that name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in Engine.mCoroutines)
            {
                if (coroutine.mOwner == this && coroutine.mRoutine.GetType().Name.StartsWith("<" + methodName + ">"))
                {
                    coroutine.mDone = true;
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.mDone = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.mCoroutines)
            {
                if (coroutine.mOwner == this)
                {
                    coroutine.mDone = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.mInvokes.Add(new Engine.Invocation { mOwner = this, mMethod = methodName, mDue = Engine.mTime + time, mRepeat = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.mInvokes.RemoveAll(invocation => invocation.mOwner == this);
        }
    }
}
