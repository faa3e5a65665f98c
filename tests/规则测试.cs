/*
 * Rule tests for the branches and exceptions that the behaviours depend on. They cover target
 * filtering, row lookups, armor ordering, hit sounds by damage type, which enemies the shield bash
 * affects, how stuns stack, shocks against special units, the flat-tire state, death handling and
 * the edge rows for melons. Each test starts from 场景.新建, drives time with 场景.运行, and reuses
 * 行为测试.录音 to capture the clip names played.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// 各行为所依靠的规则、分支与例外
public class 规则测试
{
    [Fact]
    public void 目标判断_拒绝同阵营_不可检测_已死亡_非近战类型_他行_身后与范围外的单位()
    {
        场景.新建();
        AI_豌豆射手ai 豌豆射手 = 场景.豌豆射手(2, 0);
        // Each unit placed here breaks exactly one targeting rule in turn: same camp,
        // undetectable, dead, a flying collision type, another row, behind the shooter (x -3) and
        // out of range (x 11).
        场景.单位("同阵营", 0, 2, 3, 100).判断_碰撞类型 = 单位_碰撞类型.近战;
        场景.僵尸(2, 4).特性_无法被单位检测 = true;
        场景.僵尸(2, 5).生命值_当前值 = 0;
        场景.僵尸(2, 6).判断_碰撞类型 = 单位_碰撞类型.飞行;
        场景.僵尸(3, 4);
        场景.僵尸(2, -3);
        场景.僵尸(2, 11);
        场景.运行(2f);
        Assert.True(豌豆射手.Data_主属性.判断_当前目标 == null);
        Assert.Empty(Object.FindObjectsOfType<Data_子弹主属性>());
        // A zombie at x 9 is accepted within 0.2 seconds. So the range reaches x 9 but not x 11.
        Data_单位主属性 僵尸 = 场景.僵尸(2, 9);
        场景.运行(0.2f);
        Assert.Same(僵尸, 豌豆射手.Data_主属性.判断_当前目标);
    }

    [Fact]
    public void 单位集获取_只含该行存活单位_行外为空()
    {
        场景.新建();
        Data_单位主属性 甲 = 场景.僵尸(2, 0), 乙 = 场景.僵尸(2, 1);
        场景.僵尸(3, 0);
        // Destroy takes effect at the end of a frame, so one frame is run before the row set is
        // read.
        Object.Destroy(乙.gameObject);
        场景.运行(0.02f);
        Mannger_游戏管理器 管理器 = Mannger_游戏管理器.GetMannger;
        Assert.Equal(new[] { 甲 }, 管理器.单位集_获取(2));
        Assert.Empty(管理器.单位集_获取(5));
        // Rows 0 and 6 lie outside the board and give null. An empty row inside the board, such as
        // row 5, gives an empty set.
        Assert.Null(管理器.单位集_获取(0));
        Assert.Null(管理器.单位集_获取(6));
    }

    [Fact]
    public void 输出伤害_防具先承受_已结算时跳过防具()
    {
        场景.新建();
        Data_单位主属性 僵尸 = 场景.僵尸(2, 0);
        僵尸.防具_生命值_当前值 = 30;
        // The armor absorbs 30 of the 50 damage, and the other 20 takes health from 200 to 180.
        输出.输出_伤害(null, 僵尸.gameObject, 50, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战);
        Assert.Equal((0f, 180f), (僵尸.防具_生命值_当前值, 僵尸.生命值_当前值));
        僵尸.防具_生命值_当前值 = 30;
        输出.输出_伤害(null, 僵尸.gameObject, 20, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战);
        // Here 20 damage is less than the 30 armor, so the armor drops to 10 and health is
        // unchanged.
        Assert.Equal((10f, 180f), (僵尸.防具_生命值_当前值, 僵尸.生命值_当前值));
        // The trailing true skips the armor: the full 20 comes off health (180 to 160), and the
        // armor stays at 10.
        输出.输出_伤害(null, 僵尸.gameObject, 20, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战, true);
        Assert.Equal((10f, 160f), (僵尸.防具_生命值_当前值, 僵尸.生命值_当前值));
    }

    [Fact]
    public void 骑士豌豆_物理受击发出金属声_元素受击无声_盾牌头盔随生命值切换()
    {
        场景.新建();
        AI_骑士豌豆ai 骑士豌豆 = 场景.骑士豌豆(4, 0);
        DragonBones.Armature 骨架 = 骑士豌豆.Data_主属性.Data_Arm.armature;
        场景.运行(0.02f);
        // 300 blunt physical damage is expected to play the metal hit sound and to move both the
        // shield and the helmet to index 1.
        string 声音 = 行为测试.录音(() => 输出.输出_伤害(null, 骑士豌豆.gameObject, 300, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战));
        Assert.Contains("骑士豌豆_金属受击", 声音);
        场景.运行(0.02f);
        Assert.Equal((1, 1), (骨架.GetSlot("盾牌").displayIndex, 骨架.GetSlot("头盔").displayIndex));
        // Lightning element damage plays no sound, yet the extra 150 is still expected to move
        // both slots to index 2.
        声音 = 行为测试.录音(() => 输出.输出_伤害(null, 骑士豌豆.gameObject, 150, 伤害_攻击类型.元素, 伤害_属性类型.闪电, 伤害_弹药类型.特殊弹药));
        Assert.Empty(声音);
        场景.运行(0.02f);
        Assert.Equal((2, 2), (骨架.GetSlot("盾牌").displayIndex, 骨架.GetSlot("头盔").displayIndex));
    }

    [Fact]
    public void 骑士豌豆_技能未就绪时近战造成一点五倍伤害()
    {
        场景.新建();
        AI_骑士豌豆ai 骑士豌豆 = 场景.骑士豌豆(4, 0);
        骑士豌豆.Data_主属性.攻击_间隔 = 骑士豌豆.Data_主属性.攻击_间隔上限;
        Data_单位主属性 僵尸 = 场景.僵尸(4, 2);
        // The attack is ready but the skill timer is not. The expected melee hit takes the zombie
        // from 200 to 170 and does not stun it.
        场景.运行(0.6f);
        Assert.Equal(170f, 僵尸.生命值_当前值);
        Assert.False(僵尸.特征_无法攻击);
    }

    [Fact]
    public void 骑士豌豆_盾击只击退并眩晕小型可移动且不免疫的敌人()
    {
        场景.新建();
        AI_骑士豌豆ai 骑士豌豆 = 场景.骑士豌豆(4, 0);
        骑士豌豆.技能_间隔 = 骑士豌豆.技能_间隔上限;
        骑士豌豆.Data_主属性.攻击_间隔 = 骑士豌豆.Data_主属性.攻击_间隔上限;
        场景.僵尸(4, 2);
        // The 大型, 不动 and 免疫 zombies each sit within reach of the bash, and each has one exclusion.
        // The zombie at x 3.5 is out of reach.
        Data_单位主属性 大型 = 场景.僵尸(4, 2.2f), 不动 = 场景.僵尸(4, 2.4f), 免疫 = 场景.僵尸(4, 2.6f), 远处 = 场景.僵尸(4, 3.5f);
        大型.判断_体型 = 3;
        不动.移动_移动速度 = 0;
        免疫.特性_免疫负面效果 = true;
        场景.运行(0.6f);
        // Each excluded zombie is still expected to take the bash damage (200 to 180), with zero
        // knockback and no stun.
        Assert.All(new[] { 大型, 不动, 免疫 }, 僵尸 => Assert.Equal((180f, 0f, false), (僵尸.生命值_当前值, 僵尸.击退_击退距离, 僵尸.特征_无法攻击)));
        Assert.Equal(200f, 远处.生命值_当前值);
    }

    [Fact]
    public void 眩晕_停止攻击与移动直到结束_较短的眩晕不会缩短它()
    {
        场景.新建();
        AI_Z科技磁暴履带车ai 履带车 = 场景.磁暴履带车(2, 6);
        AI_豌豆射手ai 豌豆射手 = 场景.豌豆射手(4, 0);
        豌豆射手.Data_主属性.攻击_间隔 = 豌豆射手.Data_主属性.攻击_间隔上限;
        场景.僵尸(4, 5);
        场景.运行(0.2f);
        foreach (GameObject 单位 in new[] { 履带车.gameObject, 豌豆射手.gameObject })
        {
            // The 1-second stun is applied first and the 0.2-second stun second. If the later,
            // shorter stun replaced the first, both units would be free after 0.2 seconds.
            输出.输出_状态(单位, "眩晕", 1f);
            输出.输出_状态(单位, "眩晕", 0.2f);
        }
        场景.运行(0.1f);
        float x = 履带车.transform.position.x;
        // At 0.9 seconds after the stuns, the crawler must not have moved, both units must be
        // standing, and no pea may exist.
        场景.运行(0.8f);
        Assert.Equal((x, "stand"), (履带车.transform.position.x, 履带车.Data_主属性.状态机_状态));
        Assert.Equal("stand", 豌豆射手.Data_主属性.状态机_状态);
        Assert.Empty(Object.FindObjectsOfType<Data_子弹主属性>());
        // At 1.6 seconds the stun is over: the crawler is expected to have moved toward lower x,
        // and the shooter to have fired one pea.
        场景.运行(0.7f);
        Assert.True(履带车.transform.position.x < x);
        Assert.Single(Object.FindObjectsOfType<Data_子弹主属性>());
    }

    [Fact]
    public void 磁暴履带车_电击伤害局部防具与本体_不眩晕首领机械与免疫者()
    {
        场景.新建();
        AI_Z科技磁暴履带车ai 履带车 = 场景.磁暴履带车(2, 2);
        履带车.Data_主属性.攻击_间隔 = 履带车.Data_主属性.攻击_间隔上限;
        // Every plant has 300 health and lies within reach of the crawler, which stands at x 2
        // with its attack ready. Each plant carries one special case: boss, mechanical, immune,
        // local-only armor or full armor.
        Data_单位主属性 普通 = 场景.单位("植物", 0, 2, 1, 300), 首领 = 场景.单位("植物", 0, 1, 1, 300), 机械 = 场景.单位("植物", 0, 3, 1, 300),
            免疫 = 场景.单位("植物", 0, 1, 0.5f, 300), 局部防具 = 场景.单位("植物", 0, 3, 0.5f, 300), 全身防具 = 场景.单位("植物", 0, 2, 0.5f, 300);
        首领.判断_Boss = true;
        机械.判断_机械 = true;
        免疫.特性_免疫负面效果 = true;
        局部防具.防具_特性_仅局部保护 = true;
        局部防具.防具_生命值_当前值 = 50;
        全身防具.防具_生命值_当前值 = 50;
        场景.运行(0.45f);
        // Local armor takes 20 (50 to 30), and health also drops by 20 (300 to 280). Full armor
        // takes the 20 alone and leaves health at 300.
        Assert.Equal((30f, 280f, 30f, 300f), (局部防具.防具_生命值_当前值, 局部防具.生命值_当前值, 全身防具.防具_生命值_当前值, 全身防具.生命值_当前值));
        Assert.All(new[] { 普通, 首领, 机械, 免疫 }, 植物 => Assert.Equal(280f, 植物.生命值_当前值));
        Assert.All(new[] { 普通, 局部防具, 全身防具 }, 植物 => Assert.True(植物.特征_无法攻击));
        Assert.All(new[] { 首领, 机械, 免疫 }, 植物 => Assert.False(植物.特征_无法攻击));
        // The boss is not stunned, but it is expected to gain a "受伤" entry in 状态_计时.
        Assert.True(首领.状态_计时.ContainsKey("受伤"));
    }

    [Fact]
    public void 磁暴履带车_爆胎后原地不动并使用爆胎动画攻击()
    {
        场景.新建();
        AI_Z科技磁暴履带车ai 履带车 = 场景.磁暴履带车(2, 6);
        场景.运行(0.1f);
        // Forcing the state to "bt" is expected to play the flat-tire sound and switch to the
        // stand_bt animation.
        履带车.Data_主属性.状态机_状态 = "bt";
        string 声音 = 行为测试.录音(() => 场景.运行(0.1f));
        Assert.Contains("履带车_爆胎", 声音);
        Assert.Equal("stand_bt", 履带车.状态机_当前动画);
        float x = 履带车.transform.position.x;
        场景.运行(1f);
        Assert.Equal(x, 履带车.transform.position.x);
        // The plant is placed 1.8 units in front of the stopped crawler.
        Data_单位主属性 植物 = 场景.单位("植物", 0, 2, x - 1.8f, 300);
        场景.运行(1f);
        Assert.Equal("attack_bt", 履带车.状态机_当前动画);
        场景.运行(1f);
        // After the attack, the plant loses 20, the crawler returns to stand_bt, and it has still
        // not moved.
        Assert.Equal((280f, "stand_bt", x), (植物.生命值_当前值, 履带车.状态机_当前动画, 履带车.transform.position.x));
    }

    [Fact]
    public void 磁暴履带车_半血换皮_临界生命值时爆炸掉落两块碎片_死亡动画结束后销毁()
    {
        场景.新建();
        AI_Z科技磁暴履带车ai 履带车 = 场景.磁暴履带车(2, 6);
        场景.单位("植物", 0, 2, 5, 300);
        场景.运行(0.02f);
        // 500 cutting physical damage is expected to play the metal hit sound and to switch the
        // body skin to index 1.
        string 声音 = 行为测试.录音(() => 输出.输出_伤害(null, 履带车.gameObject, 500, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战));
        Assert.Contains("履带车_金属受击", 声音);
        场景.运行(0.02f);
        Assert.Equal(1, 履带车.Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex);
        履带车.Data_主属性.生命值_当前值 = 100;
        // 倒下时攻击已就绪、植物仍在范围内，也不再回到攻击
        履带车.Data_主属性.攻击_间隔 = 履带车.Data_主属性.攻击_间隔上限;
        声音 = 行为测试.录音(() => 场景.运行(0.02f));
        // At 100 health the crawler explodes, leaves two drops and enters the death state. This
        // holds even though its attack is ready and the plant at x 5 is in reach.
        Assert.Contains("履带车_爆炸", 声音);
        Assert.Equal(2, Object.FindObjectsOfType<Data_掉落物主属性>().Length);
        Assert.Equal("death", 履带车.Data_主属性.状态机_状态);
        // The crawler is expected to be gone within 1.1 seconds, once its death animation has
        // finished.
        场景.运行(1.1f);
        Assert.True(履带车 == null);
    }

    [Fact]
    public void 无尽模式旗帜_倒下时不掉落碎片但仍加分()
    {
        场景.新建();
        AI_Z科技旗帜ai 旗帜 = 场景.旗帜(2, 0);
        // A flag marked as endless-created is expected to fall silently and leave no drops, but
        // still add 1 to the score.
        旗帜.Data_主属性.无尽创建 = true;
        场景.运行(0.02f);
        旗帜.Data_主属性.生命值_当前值 = 0;
        string 声音 = 行为测试.录音(() => 场景.运行(0.02f));
        Assert.DoesNotContain("旗帜_倒下", 声音);
        Assert.Empty(Object.FindObjectsOfType<Data_掉落物主属性>());
        Assert.Equal(1, Mannger_UI管理器.GetMannger.分数);
        Assert.True(旗帜 == null);
    }

    [Fact]
    public void 西瓜迫击炮_边缘行的目标_西瓜不落到行外()
    {
        场景.新建();
        场景.西瓜迫击炮(1, 0);
        场景.僵尸(1, 8);
        // Eleven seconds allow at least two volleys of three melons each from a mortar in row 1.
        // No melon may land in a row below 1.
        场景.运行(11f);
        Data_子弹主属性[] 西瓜 = Object.FindObjectsOfType<Data_子弹主属性>();
        Assert.True(西瓜.Length >= 6);
        Assert.All(西瓜, 瓜 => Assert.InRange(瓜.判断_行, 1, 2));
    }
}
