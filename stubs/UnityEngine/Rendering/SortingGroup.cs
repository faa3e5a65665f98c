// Stand-in for Unity's UnityEngine.Rendering.SortingGroup, so that the game's scripts run outside the engine.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Component
    {
        public int sortingOrder;
    }
}
