// Stand-in for Unity's player loop and scene, so that the game's scripts run outside the engine.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Repeating
        {
            public MonoBehaviour behaviour;
            public string method;
            public float next, rate;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Repeating> repeating = new List<Repeating>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static float time;

        // One frame as Unity's player loop runs it: Start, Update, the invokes that fell due, then the destroys.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in scene)
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.destroyed && started.Add(behaviour)) Call(behaviour, "Start");
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.destroyed) Call(behaviour, "Update");
            foreach (Repeating call in repeating.ToArray())
                for (; !call.behaviour.destroyed && call.next <= time; call.next += call.rate)
                    Call(call.behaviour, call.method);
            repeating.RemoveAll(call => call.behaviour.destroyed);
            foreach (Object destroyed in destroys) Remove(destroyed);
            destroys.Clear();
        }

        // Unloads the scene: every object in it is destroyed at once.
        public static void NewScene()
        {
            foreach (GameObject gameObject in scene.ToArray()) Remove(gameObject);
            repeating.Clear();
            destroys.Clear();
            started.Clear();
            time = 0;
        }

        // A prefab: a GameObject kept outside the scene, to be copied by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                foreach (Component component in gameObject.components) component.destroyed = true;
                foreach (Transform child in gameObject.transform.children) Remove(child.gameObject);
            }
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }

        internal static void Call(object target, string method, object[] args = null) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
