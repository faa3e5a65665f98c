// Stand-in for Unity's Transform, so that the game's scripts run outside the engine.
// Positions add up along the parents; rotation and scale do not move the children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Plain field here; in Unity, up follows the rotation and setting it rotates.
        /// </summary>
        public Vector3 up = new Vector3(0, 1, 0);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public void Translate(Vector3 translation) => localPosition += translation;
    }
}
