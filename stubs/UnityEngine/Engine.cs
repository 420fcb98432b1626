// A plain stand-in for the Unity engine, which is not rebuilt: the frame loop, Unity's messages, coroutines and box overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        private static double clock;
        private static int frame;

        // One frame of the given length: Start where it is due, FixedUpdate, Update, the coroutines, LateUpdate, then the overlaps
        public static void RunFrame(float step)
        {
            frame++;
            clock += step;
            Time.deltaTime = step;
            foreach (Component component in ActiveComponents())
            {
                if (started.Add(component))
                {
                    // Awake and OnEnable are never sent here, unlike Unity, which sends both
                    // before Start.
                    Send(component, "Start", null);
                }
            }
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // Coroutines of an inactive object only pause here and go on if it becomes active
                // again. Unity stops them when the object is deactivated.
                if (coroutines.Contains(coroutine) && coroutine.owner.gameObject.activeInHierarchy && coroutine.frame < frame && clock >= coroutine.resumeAt - 1e-6)
                {
                    Step(coroutine);
                }
            }
            SendToStarted("LateUpdate");
            Overlaps();
        }

        // The current scene's objects go
        internal static void Clear()
        {
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            overlapping.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.frame = frame;
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
            }
            else
            {
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                // Any other yielded value, even a nested routine or WaitForEndOfFrame, just
                // resumes on the next frame. Unity waits for what it names.
                coroutine.resumeAt = wait == null ? 0 : clock + wait.seconds;
            }
        }

        // Unity's messages are found by name, public or private
        internal static void Send(Component component, string message, object argument)
        {
            (Type, string) key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null && component)
            {
                try
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }

        private static List<Component> ActiveComponents()
        {
            List<Component> active = new List<Component>();
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    active.AddRange(obj.components);
                }
            }
            return active;
        }

        private static void SendToStarted(string message)
        {
            foreach (Component component in ActiveComponents())
            {
                if (started.Contains(component) && component.gameObject.activeInHierarchy)
                {
                    Send(component, message, null);
                }
            }
        }

        private static void SendToObject(Collider receiver, string message, object argument)
        {
            if (receiver.gameObject.activeInHierarchy)
            {
                foreach (Component component in receiver.gameObject.components.ToArray())
                {
                    Send(component, message, argument);
                }
            }
        }

        // Pairs of active boxes that have begun to overlap get OnTriggerEnter or OnCollisionEnter, trigger pairs that stopped OnTriggerExit
        private static void Overlaps()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Component component in ActiveComponents())
            {
                if (component is Collider collider)
                {
                    colliders.Add(collider);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two active boxes meet here, with no Rigidbody needed and nothing pushed
                    // apart, unlike Unity's physics. No OnCollisionExit or OnCollisionStay is ever
                    // sent.
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = overlapping;
            overlapping = now;
            foreach ((Collider a, Collider b) in now)
            {
                if (before.Contains((a, b)))
                {
                    continue;
                }
                if (a.isTrigger || b.isTrigger)
                {
                    SendToObject(a, "OnTriggerEnter", b);
                    SendToObject(b, "OnTriggerEnter", a);
                }
                else
                {
                    SendToObject(a, "OnCollisionEnter", new Collision { collider = b });
                    SendToObject(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    SendToObject(a, "OnTriggerExit", b);
                    SendToObject(b, "OnTriggerExit", a);
                }
            }
        }
    }
}
