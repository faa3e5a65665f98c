// Stand-in for Unity's PlayerPrefs, so that the game's scripts run outside the engine. Kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static int GetInt(string key) => GetInt(key, 0);

        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
