// Stand-in for the DragonBones Unity runtime's EventObject, so that the game's scripts run outside the engine.
namespace DragonBones
{
    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";

        public string name;
    }
}
