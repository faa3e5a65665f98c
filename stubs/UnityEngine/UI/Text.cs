// Stand-in for Unity's UnityEngine.UI.Text, so that the game's scripts run outside the engine.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
