// A plain stand-in for the Unity engine, which is not rebuilt: objects, components and the scene they stand in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        // True only while the object is there and not destroyed
        public static implicit operator bool(Object obj)
        {
            return obj != null && obj.Alive;
        }

        // A working copy of the object and of its components, started like any other
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Children are not copied, and references between the cloned components still point at
            // the original's. Unity copies the whole hierarchy and remaps those references.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component clone = (Component)component.MemberwiseClone();
                    clone.gameObject = copy;
                    if (clone is Animator animator)
                    {
                        animator.parameters = new Dictionary<string, object>(animator.parameters);
                    }
                    copy.components.Add(clone);
                }
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once, while Unity waits until the end of the frame. A component
            // given here still tests true because its Alive follows its object, whereas Unity
            // removes the component.
            obj.destroyed = true;
            Engine.objects.Remove(obj as GameObject);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject obj in Engine.objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            return component;
                        }
                    }
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        // A child of an inactive object is inactive
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, unlike Unity.
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // An active object of that name
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(obj => obj.name == name && obj.activeInHierarchy);
        }

        // Calls the method of that name on every script of the object that has one
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Alive { get { return gameObject.Alive; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine at once up to its first yield, then a step a frame
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }
}
