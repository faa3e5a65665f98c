using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 七种行为，各一个测试，场景按示例搭建
public class 行为测试
{
    // 录下运行期间播放的音效
    public static string 录音(Action 动作)
    {
        // Each played clip is written to the console as "♪ " plus its name, so swapping
        // Console.Out records every sound played during the action. The finally block restores the
        // previous writer even when the action throws, so later output is not swallowed.
        TextWriter 原输出 = Console.Out;
        StringWriter 录音 = new StringWriter();
        Console.SetOut(录音);
        try { 动作(); } finally { Console.SetOut(原输出); }
        return 录音.ToString();
    }

    [Fact]
    public void 豌豆射手_向前方敌人发射豌豆_生命值为零时销毁()
    {
        场景.新建();
        // The shooter is at x 0 in row 2, and the zombie is 5 units ahead in the same row.
        AI_豌豆射手ai 豌豆射手 = 场景.豌豆射手(2, 0);
        豌豆射手.Data_主属性.属性修正_伤害值 = 1.5f;
        场景.僵尸(2, 5);
        string 声音 = 录音(() => 场景.运行(2.8f));
        // After 2.8 seconds, exactly one pea is expected in the scene.
        Data_子弹主属性 豌豆 = Assert.Single(Object.FindObjectsOfType<Data_子弹主属性>());
        // The pea is expected to spawn 1 unit in front of the shooter, which stands at x 0. The
        // expected damage of 30 is with the 1.5 damage modifier set above.
        Assert.Equal((0, 2, 30f, 12f, 1.2f, 1f), (豌豆.判断_阵营, 豌豆.判断_行, 豌豆.攻击_伤害值, 豌豆.移动_移动速度, 豌豆.判断_高度, 豌豆.transform.position.x));
        Assert.Equal((1f, 0f), (豌豆.移动_方向.x, 豌豆.移动_方向.y));
        Assert.Contains("豌豆射手_发射", 声音);
        Assert.Equal("stand", 豌豆射手.Data_主属性.状态机_状态);
        // Zero health is expected to remove the shooter within a single 0.02-second frame.
        豌豆射手.Data_主属性.生命值_当前值 = 0;
        场景.运行(0.02f);
        Assert.True(豌豆射手 == null);
    }

    [Fact]
    public void 西瓜迫击炮_优先非障碍物目标_向目标行及邻行抛出三个西瓜_无则退而打障碍物()
    {
        场景.新建();
        // The mortar is in row 3. The tombstone is in the same row at x 6, and the zombie is one
        // row over at x 8. This tests that the mortar prefers the zombie even though it is farther
        // away and in another row.
        AI_西瓜迫击炮ai 迫击炮 = 场景.西瓜迫击炮(3, 0);
        Data_单位主属性 墓碑 = 场景.墓碑(3, 6);
        Data_单位主属性 僵尸 = 场景.僵尸(2, 8);
        场景.运行(3.8f);
        Assert.Same(僵尸, 迫击炮.Data_主属性.判断_当前目标);
        Data_子弹主属性[] 西瓜 = Object.FindObjectsOfType<Data_子弹主属性>();
        Assert.Equal(3, 西瓜.Length);
        // 速度 = 与落点（目标 x ± 3）的距离 * 0.95 * 速度倍率（0.8 到 1.2）
        Assert.All(西瓜, 瓜 => Assert.InRange(瓜.移动_移动速度, 5 * 0.95f * 0.8f, 11 * 0.95f * 1.2f));
        // The target is in row 2, so the spread covers rows 1 to 3: the target row plus one row on
        // each side.
        Assert.All(西瓜, 瓜 => Assert.InRange(瓜.判断_行, 1, 3));
        // Once the zombie is destroyed, the tombstone is the only candidate left. The mortar is
        // expected to switch to it within 3.5 seconds.
        Object.Destroy(僵尸.gameObject);
        场景.运行(3.5f);
        Assert.Same(墓碑, 迫击炮.Data_主属性.判断_当前目标);
    }

    [Fact]
    public void 骑士豌豆_盾击伤害击退并眩晕同行敌人_远处则射击()
    {
        场景.新建();
        AI_骑士豌豆ai 骑士豌豆 = 场景.骑士豌豆(4, 0);
        // The skill and attack timers are pushed to their upper limits, so that both are ready on
        // the first frames.
        骑士豌豆.技能_间隔 = 骑士豌豆.技能_间隔上限;
        骑士豌豆.Data_主属性.攻击_间隔 = 骑士豌豆.Data_主属性.攻击_间隔上限;
        Data_单位主属性 僵尸 = 场景.僵尸(4, 2);
        string 声音 = 录音(() => 场景.运行(0.6f));
        Assert.Contains("骑士豌豆_盾击", 声音);
        // The zombie is expected at 180 health and unable to attack right after the shield bash.
        Assert.Equal((180f, true), (僵尸.生命值_当前值, 僵尸.特征_无法攻击));
        骑士豌豆.Data_主属性.攻击_间隔 = 0;
        场景.运行(1f);
        // Within the next second, the knockback is expected to carry the zombie from x 2 to x 7,
        // to three decimal places. By then the stun no longer blocks movement.
        Assert.Equal(7f, 僵尸.transform.position.x, 3);
        Assert.False(僵尸.特征_无法移动);
        骑士豌豆.Data_主属性.属性修正_伤害值 = 1.5f;
        // The zombie is now far away, so the knight is expected to shoot instead of bashing. Its
        // pea travels in row 4 toward +x.
        场景.运行(1.4f);
        Data_子弹主属性 豌豆 = Assert.Single(Object.FindObjectsOfType<Data_子弹主属性>());
        Assert.Equal((4, 30f, 16f, 1f), (豌豆.判断_行, 豌豆.攻击_伤害值, 豌豆.移动_移动速度, 豌豆.移动_方向.x));
    }

    [Fact]
    public void 骑士向日葵_近战攻击_盾牌显示身后向日葵数_皮肤随生命值切换()
    {
        场景.新建();
        AI_骑士向日葵ai 骑士向日葵 = 场景.骑士向日葵(3, 0);
        // The sunflowers vary in row, in side (behind or in front of x 0) and in camp. Only some
        // of them are counted; the shield is expected to show "3".
        场景.向日葵(3, -2);
        场景.向日葵(2, -6);
        场景.向日葵(4, -3);
        场景.向日葵(3, -8);
        场景.向日葵(3, 2);
        场景.向日葵(1, -1);
        场景.向日葵(3, -1).判断_阵营 = 1;
        Data_单位主属性 僵尸 = 场景.僵尸(3, 1);
        场景.运行(1.5f);
        Assert.Equal("3", 骑士向日葵.盾牌数字.text);
        Assert.Equal(160f, 僵尸.生命值_当前值);
        // Setting health to 400 is expected to switch both the body slot and the helmet slot to
        // display index 1.
        骑士向日葵.Data_主属性.生命值_当前值 = 400;
        场景.运行(0.02f);
        DragonBones.Armature 骨架 = 骑士向日葵.Data_主属性.Data_Arm.armature;
        Assert.Equal((1, 1), (骨架.GetSlot("身体").displayIndex, 骨架.GetSlot("头盔").displayIndex));
    }

    [Fact]
    public void 磁暴履带车_前进至植物前停下_电击本行与邻行范围内的植物()
    {
        场景.新建();
        AI_Z科技磁暴履带车ai 履带车 = 场景.磁暴履带车(2, 6);
        // The plants stand at x 0 in rows 2, 3 and 4. The row 3 plant is offset to x 0.5.
        Data_单位主属性 本行植物 = 场景.单位("植物", 0, 2, 0, 300);
        Data_单位主属性 邻行植物 = 场景.单位("植物", 0, 3, 0.5f, 300);
        Data_单位主属性 远行植物 = 场景.单位("植物", 0, 4, 0, 300);
        场景.运行(1f);
        Assert.Equal("walk", 履带车.Data_主属性.状态机_状态);
        string 声音 = 录音(() => 场景.运行(1.7f));
        // The crawler is expected to stop between x 1.3 and x 1.5, short of the plant at x 0.
        Assert.InRange(履带车.transform.position.x, 1.3f, 1.5f);
        // The plants in rows 2 and 3 each lose 20 of 300 health. The plant two rows away is
        // untouched.
        Assert.Equal((280f, 280f, 300f), (本行植物.生命值_当前值, 邻行植物.生命值_当前值, 远行植物.生命值_当前值));
        Assert.True(本行植物.特征_无法攻击 && 邻行植物.特征_无法攻击);
        // Splitting on the clip name yields one more piece than there are occurrences. So this
        // asserts exactly two discharge sounds, one for each shocked plant.
        Assert.Equal(2, 声音.Split("履带车_放电").Length - 1);
        // 电弧从发射点指向植物身高处，长度（3.8 为一倍）恰好到达那里
        Transform[] 电弧 = Array.FindAll(Object.FindObjectsOfType<Transform>(), 物体 => 物体.gameObject.name == "电弧");
        // There is one arc object per shocked plant. Each arc's tip is its position plus up times
        // localScale.y times 3.8, and that tip must land within 0.01 of a plant's position raised
        // by its 判断_身高.
        Assert.Equal(2, 电弧.Length);
        Assert.All(电弧, 弧 => Assert.Contains(new[] { 本行植物, 邻行植物 }, 植物 =>
            Vector2.Distance(弧.position + 弧.up * (弧.localScale.y * 3.8f), 植物.transform.position + new Vector3(0, 植物.判断_身高, 0)) < 0.01f));
    }

    [Fact]
    public void Z科技旗帜_受击音效_皮肤随生命值切换_倒下时掉落碎片并加分()
    {
        场景.新建();
        AI_Z科技旗帜ai 旗帜 = 场景.旗帜(2, 0);
        DragonBones.Slot 身体 = 旗帜.Data_主属性.Data_Arm.armature.GetSlot("身体");
        场景.运行(0.02f);
        // 60 cutting physical damage is expected to play the hit sound and to switch the body slot
        // to index 1 on the next frame.
        string 声音 = 录音(() => 输出.输出_伤害(null, 旗帜.gameObject, 60, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战));
        Assert.Contains("旗帜_受击", 声音);
        场景.运行(0.02f);
        Assert.Equal(1, 身体.displayIndex);
        // At 30 health, the body is expected to switch to index 2.
        旗帜.Data_主属性.生命值_当前值 = 30;
        场景.运行(0.02f);
        Assert.Equal(2, 身体.displayIndex);
        旗帜.Data_主属性.生命值_当前值 = 0;
        声音 = 录音(() => 场景.运行(0.02f));
        Assert.Contains("旗帜_倒下", 声音);
        // The fall is expected to leave four drops and add 1 to the UI score.
        Assert.Equal(4, Object.FindObjectsOfType<Data_掉落物主属性>().Length);
        Assert.Equal(1, Mannger_UI管理器.GetMannger.分数);
        Assert.True(旗帜 == null);
    }

    [Fact]
    public void 前进波数按钮_当前波数低于且最大波数已达到时可用()
    {
        场景.新建();
        // PlayerPrefs lives in a static dictionary that persists across tests, so both keys are
        // set explicitly here.
        PlayerPrefs.SetInt("无尽_当前波数", 3);
        PlayerPrefs.SetInt("无尽_最大波数", 10);
        // The current wave is 3 and the max is 10. The button for wave 10 is above the current
        // wave and within the max, so it is usable. The button for 3 is not above the current
        // wave. The button for 11 is beyond the max.
        Data_前进波数限制 可用 = 场景.波数按钮(10), 已过 = 场景.波数按钮(3), 未达 = 场景.波数按钮(11);
        场景.运行(0.02f);
        Assert.Equal((true, false, false), (可用.按钮.interactable, 已过.按钮.interactable, 未达.按钮.interactable));
    }
}
