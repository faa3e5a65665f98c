// Stand-in for Unity's MonoBehaviour, so that the game's scripts run outside the engine.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        // Calls the method by name after time seconds, then every repeatRate seconds.
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.repeating.Add(new Host.Repeating { behaviour = this, method = methodName, next = Host.time + time, rate = repeatRate });
    }
}
