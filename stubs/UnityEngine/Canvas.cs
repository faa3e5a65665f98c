// Stand-in for Unity's Canvas, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public class Canvas : Component
    {
        public int sortingOrder;
    }
}
