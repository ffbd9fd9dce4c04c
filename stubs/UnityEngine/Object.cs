/*
 * Stand-in for the game engine's object model (not the engine itself): objects, game objects,
 * components, behaviours and transforms, with only the members the game, the player and the
 * tests call. A destroyed object compares equal to null, as the game's code expects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Copy(original);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, position, rotation);
        }

        public static void Destroy(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        public static void DestroyImmediate(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.transform.root.gameObject.mKeep = true;
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        internal bool mKeep;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Awakes what is newly active; a body leaves the simulation while inactive and comes back at rest.</summary>
        public void SetActive(bool value)
        {
            mActive = value;
            if (value && activeInHierarchy)
            {
                Engine.AwakeTree(this);
            }
            else if (!value && GetComponent<Rigidbody2D>() != null)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            mComponents.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                mComponents.Remove(transform);
                transform = t;
            }
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return mComponents.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in mComponents.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal virtual void Tick(float deltaTime) { }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool mAwoken;
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition;
        private float mLocalAngle;

        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 world = position;
                float angle = Angle;
                mParent?.mChildren.Remove(this);
                mParent = value;
                mParent?.mChildren.Add(this);
                position = world;
                Angle = angle;
            }
        }

        public Transform root { get { return mParent == null ? this : mParent.root; } }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.position + Quaternion.Euler(0, 0, mParent.Angle) * mLocalPosition; }
            set { mLocalPosition = mParent == null ? value : Quaternion.Euler(0, 0, -mParent.Angle) * (value - mParent.position); }
        }

        private float Angle
        {
            get { return mParent == null ? mLocalAngle : mParent.Angle + mLocalAngle; }
            set { mLocalAngle = value - (mParent == null ? 0 : mParent.Angle); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, Angle); }
            set { Angle = value.mAngle; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Mathf.Repeat(Angle, 360f)); }
            set { Angle = value.z; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            mLocalAngle += zAngle;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            mLocalAngle += axis.z * angle;
        }

        public Transform Find(string n)
        {
            return mChildren.Find(child => child.name == n);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal float mWaitUntil;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }
}
