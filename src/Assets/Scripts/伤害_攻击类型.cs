/// <summary>
/// The three attack kinds a hit can carry, forwarded with damage.
/// </summary>
public enum 伤害_攻击类型
{
    元素,
    切割,
    钝伤
}
