// Stand-in for Unity's SendMessageOptions, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        /// <summary>
        /// Unity also has RequireReceiver; this member is 0 here, not 1 as in Unity.
        /// </summary>
        DontRequireReceiver
    }
}
