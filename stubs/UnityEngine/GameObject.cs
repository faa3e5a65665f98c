// Stand-in for Unity's GameObject, so that the game's scripts run outside the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Host.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Host.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default;
        }

        // Calls the method of that name on each component that has one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // options is ignored here; Unity reports an error for RequireReceiver when nothing
            // answers.
            foreach (Component component in components.ToArray())
                Host.Call(component, methodName, new[] { value });
        }
    }
}
