// Stand-in for the DragonBones Unity runtime's AnimationFadeOutMode, so that the game's scripts run outside the engine.
namespace DragonBones
{
    public enum AnimationFadeOutMode
    {
        SameLayerAndGroup
    }
}
