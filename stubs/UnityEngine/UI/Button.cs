// Stand-in for Unity's UnityEngine.UI.Button, so that the game's scripts run outside the engine.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }
}
