// Stand-in for the DragonBones Unity runtime's UnityArmatureComponent, so that the game's scripts run outside the engine.
// Whoever builds the unit hands it the frame events of each animation, as an exported skeleton would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        public readonly Armature armature = new Armature();
        public readonly Animation animation = new Animation();
        readonly Dictionary<string, List<(string name, float time)>> frameEvents = new Dictionary<string, List<(string, float)>>();
        readonly List<Action<string, EventObject>> listeners = new List<Action<string, EventObject>>();

        public void AddEventListener(string type, Action<string, EventObject> listener) => listeners.Add(listener);

        public void AddFrameEvent(string animationName, string eventName, float time)
        {
            if (!frameEvents.ContainsKey(animationName)) frameEvents[animationName] = new List<(string, float)>();
            frameEvents[animationName].Add((eventName, time));
        }

        // Advances the playing animation and fires the frame events that it passes.
        void Update()
        {
            float from = animation.time;
            animation.time += Time.deltaTime * animation.timeScale;
            if (animation.playing == null || !frameEvents.TryGetValue(animation.playing, out var events)) return;
            foreach (var (name, time) in events)
                if (time >= from && time < animation.time)
                    foreach (var listener in listeners.ToArray())
                        listener(EventObject.FRAME_EVENT, new EventObject { name = name });
        }
    }
}
