/// <summary>
/// The ammunition kind of a hit, forwarded with each damage message.
/// </summary>
public enum 伤害_弹药类型
{
    常规近战,
    特殊弹药
}
