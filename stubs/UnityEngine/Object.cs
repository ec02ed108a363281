// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool bDestroyed;

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.bDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object obj ? this == obj : o == null && bDestroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        /// <summary>
        /// Marks the root of the object's hierarchy as kept, while Unity keeps only root objects
        /// and just warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.bKeep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
        /// <summary>
        /// Rotation is ignored here and the position is written to localPosition, while Unity
        /// applies both and sets the position in world space.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Instantiate(original);
            (copy as GameObject ?? ((Component)copy).gameObject).transform.localPosition = position;
            return copy;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.LoadedObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) found.Add(t);
                found.AddRange(go.lComponents.OfType<T>());
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> lComponents = new List<Component>();
        internal bool bActiveSelf = true;
        internal bool bAsset;
        internal bool bKeep;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            bAsset = Engine.bBuildingAsset;
            transform = new Transform();
            Attach(transform);
            Engine.AddRoot(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            lComponents.Add(c);
            if (!bAsset) Engine.lComponents.Add(c);
        }

        public bool activeSelf { get { return bActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return bActiveSelf; } set { SetActive(value); } }

        /// <summary>
        /// Only a change from inactive to active in the hierarchy reaches the engine. Deactivating
        /// sends nothing here, while Unity sends OnDisable to the enabled behaviours below.
        /// </summary>
        public void SetActive(bool value)
        {
            if (bActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            bActiveSelf = value;
            if (!wasActive && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() { return lComponents.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)System.Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Engine.ActivateComponent(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in lComponents.ToArray()) Engine.Message(c, methodName, value);
        }

        // Active objects only; a name with '/' is a path of names down the hierarchy.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.LoadedObjects().FirstOrDefault(go => go.activeInHierarchy && go.transform.MatchesPath(path));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool bAwake, bStarted;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            // Turning a behaviour off sends nothing here, unlike Unity, which calls OnDisable.
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value && bAwake && gameObject.activeInHierarchy) Engine.Message(this, "OnEnable");
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null);
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; internal float fWakeTime; }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> lChildren = new List<Transform>();
        Transform m_Parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public int childCount { get { return lChildren.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept as it is. When it is true, Unity
        /// instead changes the local position so the world position stays.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.lChildren.Remove(this);
            else Engine.RemoveRoot(gameObject);
            m_Parent = p;
            if (p != null) p.lChildren.Add(this);
            else Engine.AddRoot(gameObject);
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }

        // Children by name or by a path of names, inactive ones too.
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.lChildren.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal bool MatchesPath(string[] path)
        {
            Transform t = this;
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i].Length == 0 && i == 0) return t == null;
                if (t == null || t.gameObject.name != path[i]) return false;
                t = t.m_Parent;
            }
            return true;
        }

        // Live and by index, as in the engine: a child moved out inside the loop makes it skip the next one.
        public IEnumerator GetEnumerator() { for (int i = 0; i < lChildren.Count; i++) yield return lChildren[i]; }
    }
}
