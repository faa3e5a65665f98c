// Stand-in for Unity's Mathf, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);

        public static int Abs(int value) => System.Math.Abs(value);
    }
}
