/// <summary>
/// The elemental kind of a hit, forwarded with each damage message.
/// </summary>
public enum 伤害_属性类型
{
    物理,
    闪电
}
