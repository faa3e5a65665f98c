/*
 * Builds the scene by hand. Each factory makes a GameObject, adds Data_单位主属性 through 单位 with side,
 * row and health, and fills the inspector values. Some factories also give the unit a skeleton
 * child, whose frame events drive attack timing, and then add the AI component with its prefabs
 * and sound lists. 新建 must run before any factory, because Data_单位主属性.Awake adds the unit to the
 * static game manager's list. 运行 then steps Host frames at a fixed length.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// 示例场景：做 Unity、场景与预制体的那部分工作，按预制体搭好各单位并设好检视面板的值
public static class 场景
{
    /// <summary>
    /// Every frame that 运行 steps gets this delta time.
    /// </summary>
    public const float 帧时间 = 0.02f;

    // 新场景：卸载旧场景，放入游戏管理器与UI管理器
    public static void 新建()
    {
        // The old scene is cleared first, so the managers created next become the static
        // GetMannger instances that units register with.
        Host.NewScene();
        new GameObject("游戏管理器").AddComponent<Mannger_游戏管理器>();
        new GameObject("UI管理器").AddComponent<Mannger_UI管理器>();
    }

    // 逐帧运行若干秒
    public static void 运行(float 秒)
    {
        // The frame count rounds to the nearest whole frame: 12 s gives 600.5, which becomes 600
        // frames; 0.01 s gives 1 frame; 0 s gives none.
        for (int i = 0; i < (int)(秒 / 帧时间 + 0.5f); i++)
        {
            Host.RunFrame(帧时间);
        }
    }

    // 单位：植物（阵营0）站在地面、面向右，僵尸（阵营1）为近战、面向左；第行排在 y = 行 * 2.5
    public static Data_单位主属性 单位(string 名字, int 阵营, int 行, float x, float 生命值)
    {
        Data_单位主属性 数据 = new GameObject(名字).AddComponent<Data_单位主属性>();
        // Rows are spaced 2.5 apart, so row 2 sits at y 5.
        数据.transform.position = new Vector3(x, 行 * 2.5f, 0);
        数据.判断_阵营 = 阵营;
        数据.判断_行 = 行;
        // Side 0 moves toward +x, and any other side moves toward -x. The current facing starts
        // equal to that direction.
        数据.判断_前进方向 = 阵营 == 0 ? 1 : -1;
        数据.判断_当前方向 = 数据.判断_前进方向;
        // Any side other than 0 gets the 近战 collision type.
        数据.判断_碰撞类型 = 阵营 == 0 ? 单位_碰撞类型.地面 : 单位_碰撞类型.近战;
        数据.判断_身高 = 1.5f;
        数据.生命值_上限值 = 生命值;
        数据.生命值_当前值 = 生命值;
        return 数据;
    }

    // 骨骼：子物体上的骨骼与排序组，及各动画的帧事件（动画名，事件名，时间）
    static void 骨骼(Data_单位主属性 数据, params (string 动画, string 事件, float 时间)[] 帧事件)
    {
        GameObject 骨骼物体 = new GameObject(数据.gameObject.name + "_骨骼");
        骨骼物体.transform.parent = 数据.transform;
        骨骼物体.AddComponent<SortingGroup>();
        数据.Data_Arm = 骨骼物体.AddComponent<UnityArmatureComponent>();
        // Events for the same animation accumulate. For example, attack0 gets ATTACK at 0.4 s and
        // ATTACK_END at 0.8 s for the peashooter.
        foreach (var (动画, 事件, 时间) in 帧事件)
        {
            数据.Data_Arm.AddFrameEvent(动画, 事件, 时间);
        }
    }

    static List<AudioClip> 音效(string 名字)
    {
        // Each sound list holds a single clip named after the given string.
        return new List<AudioClip> { new AudioClip { name = 名字 } };
    }

    static GameObject 子弹(string 名字)
    {
        GameObject 预制体 = Host.Prefab(名字);
        // The bullet prefab carries its data component, so every Instantiate copy has its own
        // Data_子弹主属性.
        预制体.AddComponent<Data_子弹主属性>();
        return 预制体;
    }

    static GameObject 碎片(string 名字)
    {
        GameObject 预制体 = Host.Prefab(名字);
        GameObject 图像 = Host.Prefab(名字 + "_图像");
        图像.transform.parent = 预制体.transform;
        // The 图像 field points at the child, and Instantiate remaps it to the copy's own child.
        预制体.AddComponent<Data_掉落物主属性>().图像 = 图像.transform;
        return 预制体;
    }

    public static AI_豌豆射手ai 豌豆射手(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("豌豆射手", 0, 行, x, 300);
        数据.攻击_范围 = 10;
        数据.攻击_伤害值 = 20;
        数据.攻击_间隔上限 = 1.4f;
        骨骼(数据, ("attack0", "ATTACK", 0.4f), ("attack0", "ATTACK_END", 0.8f));
        AI_豌豆射手ai ai = 数据.gameObject.AddComponent<AI_豌豆射手ai>();
        ai.Data_主属性 = 数据;
        ai.物体_子弹 = 子弹("豌豆");
        ai.音效_攻击 = 音效("豌豆射手_发射");
        return ai;
    }

    public static AI_西瓜迫击炮ai 西瓜迫击炮(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("西瓜迫击炮", 0, 行, x, 300);
        数据.攻击_范围 = 15;
        数据.攻击_伤害值 = 40;
        数据.攻击_间隔上限 = 3;
        骨骼(数据, ("attack0", "ATTACK", 0.5f), ("attack0", "ATTACK_END", 1f));
        AI_西瓜迫击炮ai ai = 数据.gameObject.AddComponent<AI_西瓜迫击炮ai>();
        ai.Data_主属性 = 数据;
        ai.物体_子弹 = 子弹("西瓜");
        ai.音效_攻击 = 音效("西瓜迫击炮_发射");
        return ai;
    }

    public static AI_骑士豌豆ai 骑士豌豆(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("骑士豌豆", 0, 行, x, 600);
        数据.攻击_范围 = 8;
        数据.攻击_伤害值 = 20;
        数据.攻击_间隔上限 = 1.5f;
        // Three animations are registered, each with a start event and an end event: attack0, dj0
        // and spell0.
        骨骼(数据, ("attack0", "ATTACK", 0.3f), ("attack0", "ATTACK_END", 0.6f), ("dj0", "DJ", 0.4f), ("dj0", "DJ_END", 0.8f),
            ("spell0", "SPELL", 0.3f), ("spell0", "SPELL_END", 0.6f));
        AI_骑士豌豆ai ai = 数据.gameObject.AddComponent<AI_骑士豌豆ai>();
        ai.Data_主属性 = 数据;
        ai.物体_子弹 = 子弹("骑士豌豆_豌豆");
        ai.技能_间隔上限 = 3;
        ai.音效_近战 = 音效("骑士豌豆_挥剑");
        ai.音效_攻击 = 音效("骑士豌豆_攻击");
        ai.音效_盾击 = 音效("骑士豌豆_盾击");
        ai.音效_铁桶 = 音效("骑士豌豆_金属受击");
        return ai;
    }

    public static AI_骑士向日葵ai 骑士向日葵(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("骑士向日葵", 0, 行, x, 800);
        数据.攻击_范围 = 1.5f;
        数据.攻击_伤害值 = 40;
        数据.攻击_间隔上限 = 1;
        骨骼(数据, ("attack0", "ATTACK", 0.3f), ("attack0", "ATTACK_END", 0.6f));
        // The shield gets a Canvas, and the digit is a Text on its child; Program prints that text
        // after the run.
        GameObject 盾牌 = new GameObject("骑士向日葵_盾牌");
        盾牌.transform.parent = 数据.transform;
        GameObject 数字 = new GameObject("骑士向日葵_盾牌数字");
        数字.transform.parent = 盾牌.transform;
        AI_骑士向日葵ai ai = 数据.gameObject.AddComponent<AI_骑士向日葵ai>();
        ai.Data_主属性 = 数据;
        ai.盾牌标识 = 盾牌.AddComponent<Canvas>();
        ai.盾牌数字 = 数字.AddComponent<Text>();
        ai.音效_攻击 = 音效("骑士向日葵_攻击");
        return ai;
    }

    public static Data_单位主属性 向日葵(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("向日葵", 0, 行, x, 300);
        // Sunflowers have no AI component, only the 种族_向日葵 flag on plain unit data.
        数据.种族_向日葵 = true;
        return 数据;
    }

    public static Data_单位主属性 僵尸(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("僵尸", 1, 行, x, 200);
        数据.移动_移动速度 = 1;
        数据.判断_体型 = 1;
        return 数据;
    }

    public static Data_单位主属性 墓碑(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("墓碑", 1, 行, x, 500);
        // A tombstone is a side-1 obstacle with no AI and no movement speed.
        数据.判断_障碍物 = true;
        return 数据;
    }

    public static AI_Z科技磁暴履带车ai 磁暴履带车(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("Z科技磁暴履带车", 1, 行, x, 1000);
        // The critical threshold is 100 out of 1000 health.
        数据.生命值_临界值 = 100;
        数据.攻击_范围 = 2.5f;
        数据.攻击_伤害值 = 20;
        数据.攻击_间隔上限 = 2;
        数据.移动_移动速度 = 2;
        数据.判断_体型 = 3;
        数据.判断_机械 = true;
        // Both attack animations share the same event times, and death0 fires DEATH at 0.8 s.
        骨骼(数据, ("attack0", "ATTACK", 0.5f), ("attack0", "ATTACK_END", 1f), ("attack_bt0", "ATTACK", 0.5f), ("attack_bt0", "ATTACK_END", 1f),
            ("death0", "DEATH", 0.8f));
        AI_Z科技磁暴履带车ai ai = 数据.gameObject.AddComponent<AI_Z科技磁暴履带车ai>();
        ai.Data_主属性 = 数据;
        ai.掉落物_碎片1 = 碎片("履带车_碎片1");
        ai.掉落物_碎片2 = 碎片("履带车_碎片2");
        ai.掉落物_碎片3 = 碎片("履带车_碎片3");
        // The arc and effect prefabs are bare objects without bullet data.
        ai.物体_子弹 = Host.Prefab("电弧");
        ai.物体_特效 = Host.Prefab("电击特效");
        ai.音效_爆胎 = 音效("履带车_爆胎");
        ai.音效_死亡 = 音效("履带车_爆炸");
        ai.音效_攻击 = 音效("履带车_放电");
        ai.音效_铁桶 = 音效("履带车_金属受击");
        return ai;
    }

    public static AI_Z科技旗帜ai 旗帜(int 行, float x)
    {
        Data_单位主属性 数据 = 单位("Z科技旗帜", 1, 行, x, 150);
        数据.判断_体型 = 2;
        // The skeleton is created without frame events, so its animations fire none.
        骨骼(数据);
        AI_Z科技旗帜ai ai = 数据.gameObject.AddComponent<AI_Z科技旗帜ai>();
        ai.Data_主属性 = 数据;
        ai.掉落物_碎片1 = 碎片("旗帜_碎片1");
        ai.掉落物_碎片2 = 碎片("旗帜_碎片2");
        ai.掉落物_碎片3 = 碎片("旗帜_碎片3");
        ai.掉落物_碎片4 = 碎片("旗帜_碎片4");
        ai.音效_受伤 = 音效("旗帜_受击");
        ai.音效_死亡 = 音效("旗帜_倒下");
        return ai;
    }

    public static Data_前进波数限制 波数按钮(int 波数)
    {
        GameObject 物体 = new GameObject("前进波数按钮");
        Button 按钮 = 物体.AddComponent<Button>();
        // The button starts disabled; the final printout shows whether anything enabled it.
        按钮.interactable = false;
        Data_前进波数限制 限制 = 物体.AddComponent<Data_前进波数限制>();
        限制.波数 = 波数;
        限制.按钮 = 按钮;
        return 限制;
    }
}
