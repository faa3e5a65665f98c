// Stand-in for Unity's UnityEngine.Object, so that the game's scripts run outside the engine.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => Host.destroys.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Host.scene)
                foreach (Component component in gameObject.components)
                    if (component is T t) found.Add(t);
            return found.ToArray();
        }

        // Copies the GameObject with its children and components; references into the original point at their copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (Object made in copies.Values)
                for (System.Type type = made.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(made) is Object target && copies.TryGetValue(target, out Object pointed))
                            field.SetValue(made, pointed);
            // The rotation argument is ignored, unlike Unity's Instantiate, which applies it; the
            // copy keeps the original's up direction.
            copy.transform.position = position;
            foreach (Object made in copies.Values) Host.Call(made, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // Copies keep the original's name, whereas Unity appends (Clone) to the root's name.
            var copy = new GameObject(original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.up = original.transform.up;
            foreach (Component component in original.components)
                if (!(component is Transform))
                {
                    var made = (Component)component.MemberwiseClone();
                    made.gameObject = copy;
                    copy.components.Add(made);
                    copies[component] = made;
                }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
