// A stand-in for the Unity engine, not the engine: objects, components and behaviours, with only
// the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Active<T>().FirstOrDefault();

        /// <summary>Clones the object with its components and their public field values.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.SetActive(original.activeSelf);
            // Unlike Unity, which clones the whole hierarchy with its serialized private fields
            // and points references inside the original at their copies, this stub makes no child
            // objects and copies only each component's public fields, as they are.
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                var copy = clone.Attach((Component)Activator.CreateInstance(c.GetType()), false);
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                        f.SetValue(copy, f.GetValue(c));
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (!Engine.building) Engine.AwakeAll(clone.components);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform(), false);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unlike Unity, which sends OnEnable or OnDisable to the object's behaviours when this
        /// changes, the stub only sets the flag.
        /// </summary>
        public void SetActive(bool value) => active = value;

        internal Component Attach(Component c, bool awake)
        {
            c.owner = this;
            components.Add(c);
            if (awake && !Engine.building) Engine.AwakeAll(new[] { c });
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T(), true);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag => owner.tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        /// <summary>
        /// Unlike Unity, where eulerAngles and rotation are two views of one orientation, here they
        /// are separate fields, so setting one leaves the other as it was.
        /// </summary>
        public Vector3 eulerAngles;
        public Quaternion rotation;

        /// <summary>Turns about the object's own axes; the stand-in adds the angles to its plain Euler angles.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines()
        {
            foreach (var r in Engine.routines.Where(r => r.owner == this)) r.dead = true;
        }
        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Engine.Send(this, methodName), methodName);
        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction { }
}
