// Stand-in for the DragonBones Unity runtime's Slot, so that the game's scripts run outside the engine.
namespace DragonBones
{
    public class Slot
    {
        public int displayIndex;
    }
}
