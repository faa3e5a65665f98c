// Stand-in for Unity's AudioClip, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
