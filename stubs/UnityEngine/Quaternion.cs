// Stand-in for Unity's Quaternion, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
