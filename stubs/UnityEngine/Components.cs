// A plain stand-in for the Unity engine, which is not rebuilt: the engine's own components and services the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        // To standard error, never to the screen the player reads
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The maximum is left out
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public class RenderTexture : Object
    {
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture;
    }

    // A box of the given size about its object's position
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Animator : Component
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        // In Unity the state comes from the animator controller asset; here the scene gives it as a rule from the parameters to a state name
        public Func<Animator, string> controller;

        // An animation event: the clip calls this method on the object's scripts once it has played this long
        public string eventFunction;
        public float eventTime;
        private float played;

        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && (bool)value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object value) ? (int)value : 0; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(controller == null ? "" : controller(this));
        }

        private void Update()
        {
            played += Time.deltaTime;
            if (eventFunction != null && played >= eventTime)
            {
                string function = eventFunction;
                eventFunction = null;
                gameObject.SendMessage(function);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }
}
