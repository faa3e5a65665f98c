// Stand-in for Unity's AudioSource, so that the game's scripts run outside the engine. Its speaker is the console: each clip's name is printed.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => System.Console.WriteLine("♪ " + clip.name);
    }
}
