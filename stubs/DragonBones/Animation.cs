// Stand-in for the DragonBones Unity runtime's Animation, so that the game's scripts run outside the engine.
namespace DragonBones
{
    public class Animation
    {
        public float timeScale = 1;
        internal string playing;
        internal float time;

        // Starts the animation from its first frame.
        public void FadeIn(string animationName, float fadeInTime, int playTimes, int layer, string group, AnimationFadeOutMode fadeOutMode)
        {
            playing = animationName;
            time = 0;
        }
    }
}
