// Stand-in for the DragonBones Unity runtime's Armature, so that the game's scripts run outside the engine.
using System.Collections.Generic;

namespace DragonBones
{
    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot GetSlot(string name)
        {
            if (!slots.TryGetValue(name, out Slot slot)) slots[name] = slot = new Slot();
            return slot;
        }
    }
}
