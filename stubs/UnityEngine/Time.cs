// Stand-in for Unity's Time, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Stays 0 unless set internally; Unity updates it every frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
