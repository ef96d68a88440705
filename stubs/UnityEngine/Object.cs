// Unity 引擎的替身（stand-in for Unity）：只有游戏脚本调用的成员。宿主的部分在 Engine.cs。
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        //已销毁的物体与 null 相等
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original as GameObject, parent) as T;
        }

        /// <summary>
        /// Only a GameObject works here, and a Component throws InvalidCastException, whereas Unity
        /// also keeps a component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        internal bool prefab;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject has a
            // plain Transform; Phone's cast relies on this.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            //Unity 给场景里的公共 string 字段 ""，而不是 null
            foreach (var field in typeof(T).GetFields())
                if (field.FieldType == typeof(string) && !field.IsStatic && field.GetValue(component) == null)
                    field.SetValue(component, "");
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's GetComponentInChildren, which skips
        /// inactive objects by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (var component in components.ToArray())
                if (component is MonoBehaviour behaviour && Engine.Find(behaviour.GetType(), methodName) != null)
                {
                    received = true;
                    Engine.Call(behaviour, methodName);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        //只找激活的物体
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        internal Component Copy(GameObject to)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = to;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are independent fields here, whereas in Unity anchoredPosition and
        /// offsetMin/offsetMax are tied, so setting one moves the others.
        /// </summary>
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Engine.Refresh(gameObject); }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void StartCoroutine(string methodName, object value = null)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            if (Engine.Call(this, methodName, value) is IEnumerator routine)
                Engine.Start(this, methodName, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, wake = Engine.clock + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
