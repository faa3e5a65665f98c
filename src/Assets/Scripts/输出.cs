/*
 * Static helpers through which units apply effects: sounds played at the origin, damage that
 * armour absorbs first, and timed states that only ever lengthen.
 */
using UnityEngine;

public static class 输出
{
    // 音效
    public static void 输出_音效(AudioClip 音效)
    {
        AudioSource.PlayClipAtPoint(音效, Vector3.zero);
    }

    // 伤害：防具先承受，余下扣除生命值，再通知目标
    public static void 输出_伤害(GameObject 来源, GameObject 目标, float 伤害值, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型, bool 防具已结算 = false)
    {
        Data_单位主属性 数据 = 目标.GetComponent<Data_单位主属性>();
        float 本体伤害 = 伤害值;
        if (!防具已结算)
        {
            // The armour value is read before 输出_防具伤害 lowers it. With 30 damage against 20 armour,
            // the body takes 10 and the armour drops to 0. With 15 damage against 20 armour, the
            // body takes nothing and 5 armour remains.
            本体伤害 = 伤害值 - 数据.防具_生命值_当前值;
            输出_防具伤害(来源, 目标, 伤害值, 攻击类型, 属性类型, 弹药类型);
        }
        if (本体伤害 > 0)
        {
            数据.生命值_当前值 -= 本体伤害;
        }
        // The target gets the full damage value even when armour absorbed it. DontRequireReceiver
        // lets targets without a handler ignore the message.
        目标.SendMessage("事件响应_伤害", new object[] { 来源, 目标, 伤害值, 攻击类型, 属性类型, 弹药类型, 防具已结算 }, SendMessageOptions.DontRequireReceiver);
    }

    // 防具伤害：只扣除防具生命值
    public static void 输出_防具伤害(GameObject 来源, GameObject 目标, float 伤害值, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型)
    {
        Data_单位主属性 数据 = 目标.GetComponent<Data_单位主属性>();
        数据.防具_生命值_当前值 -= 伤害值;
        if (数据.防具_生命值_当前值 < 0)
        {
            数据.防具_生命值_当前值 = 0;
        }
    }

    // 状态：开始计时，或延长到给定时间
    public static void 输出_状态(GameObject 目标, string 状态, float 时间 = 0.1f)
    {
        Data_单位主属性 数据 = 目标.GetComponent<Data_单位主属性>();
        // A shorter time never cuts a running state: with 0.5 left, a new 0.1 keeps 0.5.
        if (!数据.状态_计时.TryGetValue(状态, out float 剩余) || 剩余 < 时间)
        {
            数据.状态_计时[状态] = 时间;
        }
    }
}
