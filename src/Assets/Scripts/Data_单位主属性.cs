/*
 * Holds the per-unit values that AI, damage and targeting code read and write. On Awake the unit
 * adds itself to the game manager's list. Each frame it counts down its timed states and applies
 * knockback, both scaled by the game speed.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class Data_单位主属性 : MonoBehaviour
{
    // 骨骼
    public UnityArmatureComponent Data_Arm;
    // 状态机
    public string 状态机_状态;
    // 判断
    public int 判断_行;
    public int 判断_阵营;
    public int 判断_前进方向;
    public int 判断_当前方向;
    public int 判断_体型;
    public float 判断_高度;
    public float 判断_身高;
    public float 判断_厚度;
    public bool 判断_障碍物;
    public bool 判断_Boss;
    public bool 判断_机械;
    public 单位_碰撞类型 判断_碰撞类型;
    public Data_单位主属性 判断_当前目标;
    // 生命值
    public float 生命值_上限值;
    public float 生命值_当前值;
    public float 生命值_临界值;
    public int 生命值_临界状态;
    public bool 无尽创建;
    // 防具
    public float 防具_生命值_当前值;
    public bool 防具_特性_仅前端保护;
    public bool 防具_特性_仅局部保护;
    // 攻击
    public float 攻击_伤害值;
    public float 攻击_范围;
    public float 攻击_间隔;
    public float 攻击_间隔上限;
    // 移动
    public float 移动_移动速度;
    // 击退
    public float 击退_击退距离;
    public int 击退_击退方向;
    // 属性修正
    public float 属性修正_尺寸 = 1f;
    public float 属性修正_全局速度 = 1f;
    public float 属性修正_移动速度 = 1f;
    public float 属性修正_攻击速度 = 1f;
    public float 属性修正_伤害值 = 1f;
    // 特性
    public bool 特性_无法被单位检测;
    public bool 特性_免疫负面效果;
    public bool 种族_向日葵;
    // 状态
    public bool 状态_无法移动;
    public float 状态_骑士向日葵BUFF;
    // 计时状态：名称与剩余时间（受伤、眩晕）
    public Dictionary<string, float> 状态_计时 = new Dictionary<string, float>();

    // 特征
    public bool 特征_无法攻击
    {
        // Only a running 眩晕 entry blocks attacking.
        get { return 状态_计时.ContainsKey("眩晕"); }
    }
    public bool 特征_无法移动
    {
        // Movement is blocked by a stun or by the 状态_无法移动 flag.
        get { return 特征_无法攻击 || 状态_无法移动; }
    }

    // 注册单位
    void Awake()
    {
        // This needs Mannger_游戏管理器 to exist already, or GetMannger is null.
        Mannger_游戏管理器.GetMannger.单位集.Add(this);
    }

    // Update is called once per frame
    void Update()
    {
        // At 0.02 s a frame and speed 1, each state loses 0.02 per frame.
        float 时间 = Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        // 计时状态
        foreach (string 状态 in new List<string>(状态_计时.Keys))
        {
            状态_计时[状态] -= 时间;
            // A state with 0.03 left drops to 0.01, then is removed on the next frame.
            if (状态_计时[状态] <= 0)
            {
                状态_计时.Remove(状态);
            }
        }
        // 击退：以每秒 10 的速度沿击退方向移动，直到用完击退距离
        if (击退_击退距离 > 0)
        {
            float 位移 = 10f * 时间;
            // The step is clamped to the distance that remains: 0.1 left with a 0.2 step moves 0.1
            // and ends at 0, never overshooting.
            if (位移 > 击退_击退距离)
            {
                位移 = 击退_击退距离;
            }
            transform.Translate(new Vector3(击退_击退方向 * 位移, 0, 0));
            击退_击退距离 -= 位移;
        }
    }
}
