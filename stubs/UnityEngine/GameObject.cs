// Stand-in for the Unity engine: GameObject, Component, Transform and MonoBehaviour,
// with only the members that the game's scripts and the player call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // 新建的物体在场景根下
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inscene)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (inscene) Host.roots.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Host.roots.Contains(transform));

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.Wake();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Scene().Where(g => g.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // 复制物体及其子物体与组件；预制体不在场景中
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var clone = Clone(original);
            clone.transform.parent = parent;
            return clone;
        }

        static GameObject Clone(GameObject original)
        {
            var clone = new GameObject(original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
            clone.components.Clear();
            foreach (var c in original.components)
            {
                // MemberwiseClone makes shallow copies, so component fields pointing at objects
                // inside the original still point there, unlike Unity, which remaps such
                // references to the copies.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.awoken = copy.started = false;
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.children = new List<Transform>();
            clone.transform.up = null;
            foreach (var child in original.transform.children)
            {
                var t = Clone(child.gameObject).transform;
                t.up = clone.transform;
                clone.transform.children.Add(t);
            }
            return clone;
        }

        // 物体及其子物体离开场景
        public static void Destroy(GameObject obj)
        {
            // Removal is immediate and the object stays non-null, unlike Unity, which destroys it
            // after the frame's updates and then compares it equal to null.
            var t = obj.transform;
            (t.up != null ? t.up.children : Host.roots).Remove(t);
            t.up = null;
        }
    }

    public class Transform : Component
    {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        // 改父物体即把物体移到新父物体下
        public Transform parent
        {
            get => up;
            set
            {
                (up != null ? up.children : Host.roots).Remove(this);
                // localPosition is kept, so the world position moves, unlike Unity's parent
                // setter, which keeps the world position.
                up = value;
                (up != null ? up.children : Host.roots).Add(this);
                Host.Wake();
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        float turn => localEulerAngles.z + (up != null ? up.turn : 0);

        // 世界坐标由各父物体的位置与转角算出
        public Vector3 position
        {
            get
            {
                if (up == null) return localPosition;
                float a = up.turn * Mathf.Deg2Rad;
                var p = localPosition;
                return up.position + new Vector3(p.x * Mathf.Cos(a) - p.y * Mathf.Sin(a), p.x * Mathf.Sin(a) + p.y * Mathf.Cos(a), p.z);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var e = localEulerAngles;
            localEulerAngles = new Vector3(Mathf.Repeat(e.x + xAngle, 360), Mathf.Repeat(e.y + yAngle, 360), Mathf.Repeat(e.z + zAngle, 360));
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        // 运行到第一个 yield
        public void StartCoroutine(IEnumerator routine) => Host.Step(routine);
    }
}
