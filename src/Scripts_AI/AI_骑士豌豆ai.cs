/*
 * Drives a unit with three attack modes chosen by distance to its nearest enemy in front: a melee
 * strike, a shield bash on its own cooldown, and a thrown projectile. Start staggers the repeating
 * target scan through the manager, hooks DragonBones frame events and runs Update once. Update
 * then checks health, runs the state machine, syncs the animation and sets draw order each frame.
 * 状态改变_攻击 picks "attack", "dj" or "spell", and the matching animation events deal damage, spawn
 * the bullet and return the unit to "stand". 攻击_间隔 gates every mode, and 技能_间隔 also gates the
 * bash.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_骑士豌豆ai : MonoBehaviour
{
    /// <summary>
    /// Each clip list is sampled with Random.Range over its Count. 音效_近战 and 音效_攻击 play on ATTACK,
    /// 音效_盾击 on DJ and 音效_铁桶 on damage types 1–3, so each list needs a clip before its event fires.
    /// </summary>
    public List<AudioClip> 音效_近战 = new List<AudioClip>();

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public List<AudioClip> 音效_盾击 = new List<AudioClip>();

    public List<AudioClip> 音效_铁桶 = new List<AudioClip>();

    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Spawned on each SPELL event; it must carry a Data_子弹主属性 component, which the handler then
    /// configures.
    /// </summary>
    public GameObject 物体_子弹;

    /// <summary>
    /// Bash cooldown counter. It fills toward 技能_间隔上限 at the attack-speed rate and is zeroed on
    /// each DJ event.
    /// </summary>
    public float 技能_间隔 = 0f;

    public float 技能_间隔上限;

    public string 状态机_当前动画;

    private void Start()
    {
        Mannger_游戏管理器 游戏管理器 = Mannger_游戏管理器.GetMannger;
        // Takes the shared 检测_时间点 as the first scan delay, then advances it and wraps it past
        // 检测_时间上限, so units spawned together scan at offset times.
        InvokeRepeating("行动_目标集判断", 游戏管理器.检测_时间点, 游戏管理器.检测_时间间隔);
        游戏管理器.检测_时间点 += Time.deltaTime;
        if (游戏管理器.检测_时间点 > 游戏管理器.检测_时间上限)
        {
            游戏管理器.检测_时间点 = 0f;
        }
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, 响应_事件响应);
        Update();
    }

    private void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    /// <summary>
    /// Shows display index 0, 1 or 2 on the 盾牌 and 头盔 slots as health falls through the upper,
    /// middle and lower third of the range above 生命值_临界值. For example, 上限值 200 and 临界值 20 give
    /// bounds 138.8 and 79.4.
    /// </summary>
    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_临界状态 != 0 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("盾牌").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("头盔").displayIndex = 0;
            Data_主属性.生命值_临界状态 = 0;
        }
        if (Data_主属性.生命值_临界状态 != 1 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("盾牌").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("头盔").displayIndex = 1;
            Data_主属性.生命值_临界状态 = 1;
        }
        if (Data_主属性.生命值_临界状态 != 2 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("盾牌").displayIndex = 2;
            Data_主属性.Data_Arm.armature.GetSlot("头盔").displayIndex = 2;
            Data_主属性.生命值_临界状态 = 2;
        }
        if (Data_主属性.生命值_当前值 <= 0f)
        {
            Destroy(gameObject);
        }
    }

    private void 行动_层更新()
    {
        // Lower y gives a larger order, so units lower on screen draw in front.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    private void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画_等级 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画_等级.ToString(), -1f, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        // The bash and throw animations run at the attack-speed rate, just like the melee strike.
        if (Data_主属性.状态机_状态 == "attack" || Data_主属性.状态机_状态 == "spell" || Data_主属性.状态机_状态 == "dj")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        // Drops a target that no longer passes 判断_目标判断 before any mode is chosen.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }
        string ai状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        if (!Data_主属性.特征_无法攻击 && ai状态 == "stand")
        {
            状态改变_攻击();
        }
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        // The bash cooldown fills at the same modified rate as the attack interval.
        if (技能_间隔 < 技能_间隔上限)
        {
            技能_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                break;
            case "attack":
                if (Data_主属性.特征_无法攻击)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    /// <summary>
    /// On the scan schedule, each same-row enemy that passes 判断_目标判断 replaces the target. The
    /// strictly-nearer rule makes the loop end on the nearest one. Row 0 is skipped.
    /// </summary>
    private void 行动_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 存储列表 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 存储列表.Count; i++)
            {
                if (存储列表[i] != null && 判断_目标判断(存储列表[i]))
                {
                    Data_主属性.判断_当前目标 = 存储列表[i];
                }
            }
        }
    }

    private void 状态改变_攻击()
    {
        // Edge distance d = |dx| - 判断_厚度 picks the mode. With both cooldowns full, d = 2 gives
        // "dj", d = 3.5 gives "attack", and d = 6 gives "spell" if the target still lies within
        // attack range. While the bash cools down, d = 2 gives "attack". No mode starts while one
        // of the three is playing.
        if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度 <= 4.5f)
            {
                if (Data_主属性.状态机_状态 != "attack" && Data_主属性.状态机_状态 != "dj" && Data_主属性.状态机_状态 != "spell")
                {
                    if (技能_间隔 >= 技能_间隔上限 && Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度 <= 2.5f)
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "dj";
                    }
                    else
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "attack";
                    }
                }
            }
            else if (Data_主属性.状态机_状态 != "attack" && Data_主属性.状态机_状态 != "dj" && Data_主属性.状态机_状态 != "spell")
            {
                状态机_当前动画 = "";
                Data_主属性.状态机_状态 = "spell";
            }
        }
    }

    /// <summary>
    /// Accepts an alive, detectable enemy of type 近战, 低矮 or 低空, ahead of the unit in its row and
    /// within 攻击_范围 * 属性修正_尺寸 by edge distance. A unit other than the current target must be
    /// strictly nearer.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.近战 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0f)
        {
            if (!(data.transform.position.x >= transform.position.x))
            {
                return false;
            }
        }
        else if (!(data.transform.position.x <= transform.position.x))
        {
            return false;
        }
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && !(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 < Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the same enemy filters, but with a fixed edge distance of 3 and no nearer-than test, so
    /// the bash hits every matching enemy in front within that reach.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.近战 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0f)
        {
            if (!(data.transform.position.x >= transform.position.x))
            {
                return false;
            }
        }
        else if (!(data.transform.position.x <= transform.position.x))
        {
            return false;
        }
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 3f) || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Element 3 must be a boxed int, because the unboxing cast throws otherwise. Values 1, 2 and 3
    /// play a random 音效_铁桶 clip; any other value is silent.
    /// </summary>
    private void 事件响应_伤害(object[] A)
    {
        int 伤害类型 = (int)A[3];
        if (伤害类型 == 2 || 伤害类型 == 3 || 伤害类型 == 1)
        {
            输出.输出_音效(音效_铁桶[Random.Range(0, 音效_铁桶.Count)]);
        }
    }

    private void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Sets the interval to half its limit, so the next attack is ready after half the
                // usual wait.
                Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔上限 * 0.5f;
                // Damage lands only if the target is still within edge distance 4.5 when the frame
                // fires, and it deals 1.5 times the modified damage.
                if (Data_主属性.判断_当前目标 != null && Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度 <= 4.5f)
                {
                    输出.输出_音效(音效_近战[Random.Range(0, 音效_近战.Count)]);
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值 * 1.5f, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战);
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤");
                }
                break;
            case "DJ":
                // The bash cooldown restarts on impact, not when the "dj" state was entered.
                技能_间隔 = 0f;
                输出.输出_音效(音效_盾击[Random.Range(0, 音效_盾击.Count)]);
                List<Data_单位主属性> 存储列表 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                for (int i = 0; i < 存储列表.Count; i++)
                {
                    Data_单位主属性 item = 存储列表[i];
                    if (item != null && 判断_目标判断_范围(item))
                    {
                        输出.输出_伤害(gameObject, item.gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战);
                        // Knockback and a 1-second 眩晕 apply only to moving units of 判断_体型 2 or
                        // less without 特性_免疫负面效果. Knockback distance is raised to 5 but never
                        // lowered, and the direction changes only when the distance is raised.
                        // Every hit unit gets 受伤.
                        if (item.判断_体型 <= 2 && item.移动_移动速度 > 0f && !item.特性_免疫负面效果)
                        {
                            float 击退距离 = 5f;
                            if (item.击退_击退距离 < 击退距离)
                            {
                                item.击退_击退距离 = 击退距离;
                                item.击退_击退方向 = Data_主属性.判断_当前方向;
                            }
                            输出.输出_状态(item.gameObject, "眩晕", 1f);
                        }
                        输出.输出_状态(item.gameObject, "受伤");
                    }
                }
                break;
            case "SPELL":
                // Restarts the interval near zero with a ±0.1 offset, so the next attack waits
                // about the full limit.
                Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                // The bullet spawns one unit ahead in the facing direction and inherits faction,
                // row and modified damage. It flies along the facing at speed 16 and height 1.5,
                // its collision start is its spawn x, and its scale is 1.25 times the unit's
                // mirrored size.
                Data_子弹主属性 bulletData = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.判断_当前方向 * 1f, 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
                bulletData.判断_阵营 = Data_主属性.判断_阵营;
                bulletData.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                bulletData.判断_行 = Data_主属性.判断_行;
                bulletData.生命值_上限值 = 1f;
                bulletData.生命值_当前值 = 1f;
                bulletData.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0f);
                bulletData.移动_移动速度 = 16f;
                bulletData.判断_高度 = 1.5f;
                bulletData.碰撞_碰撞箱上位置 = bulletData.transform.position.x;
                bulletData.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸) * 1.25f;
                break;
            case "ATTACK_END":
                // Only leaves "attack", so a state set during the strike is kept.
                if (Data_主属性.状态机_状态 == "attack")
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            // DJ_END and SPELL_END return to stand with no state check.
            case "DJ_END":
                Data_主属性.状态机_状态 = "stand";
                break;
            case "SPELL_END":
                Data_主属性.状态机_状态 = "stand";
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
}
