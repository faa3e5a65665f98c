/*
 * Drives a unit that stays in place, strikes the nearest enemy in its row in front of it, and
 * counts allied 种族_向日葵 units behind it. Start staggers a repeating target scan through the
 * manager's shared 检测_时间点, hooks DragonBones frame events and runs Update once. Each frame, Update
 * checks health, advances the state machine, syncs the animation and sets draw order, in that
 * order. 状态改变_攻击 sets Data_主属性.状态机_状态 to "attack", and the animation's ATTACK and ATTACK_END frame
 * events deal the damage and return it to "stand".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AI_骑士向日葵ai : MonoBehaviour
{
    /// <summary>
    /// A clip is drawn with Random.Range over Count on each ATTACK event that has a target, so the
    /// list needs at least one clip by then.
    /// </summary>
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Holds the ally count from the last target scan, so it changes on the scan schedule rather
    /// than every frame.
    /// </summary>
    public Text 盾牌数字;

    public Canvas 盾牌标识;


    /// <summary>
    /// Name of the state whose animation was last faded in. Setting it to an empty string forces a
    /// fresh fade-in even when the state name has not changed.
    /// </summary>
    public string 状态机_当前动画;

    private void Start()
    {
        // The current 检测_时间点 becomes this unit's first scan delay. The shared value then moves on
        // by one frame's deltaTime and wraps to zero past 检测_时间上限, so units spawned together scan
        // at offset times.
        Mannger_游戏管理器 游戏管理器 = Mannger_游戏管理器.GetMannger;
        InvokeRepeating("行动_目标集判断", 游戏管理器.检测_时间点, 游戏管理器.检测_时间间隔);
        游戏管理器.检测_时间点 += Time.deltaTime;
        if (游戏管理器.检测_时间点 > 游戏管理器.检测_时间上限)
        {
            游戏管理器.检测_时间点 = 0f;
        }
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs the per-frame steps once right away, so scale, animation and sorting order are
        // applied without waiting for the next frame.
        Update();
    }

    private void Update()
    {
        // Destroy takes effect at the end of the frame, so the later steps still run on the frame
        // health reaches zero.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    /// <summary>
    /// Splits health above 生命值_临界值 into thirds and shows display index 0, 1 or 2 on both slots. For
    /// example, 上限值 100 and 临界值 10 give bounds 0.66*90+10 = 69.4 and 0.33*90+10 = 39.7, so health
    /// 80 maps to 0, 50 to 1 and 30 to 2. The 临界状态 guards make each swap happen once per change.
    /// </summary>
    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_临界状态 != 0 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("头盔").displayIndex = 0;
            Data_主属性.生命值_临界状态 = 0;
        }
        if (Data_主属性.生命值_临界状态 != 1 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("头盔").displayIndex = 1;
            Data_主属性.生命值_临界状态 = 1;
        }
        if (Data_主属性.生命值_临界状态 != 2 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
        {
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 2;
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
        // Lower y gives a larger order, so units lower on screen draw in front; y = 2.5 gives
        // -250, with the cast truncating toward zero. The shield canvas takes the same order as
        // the body.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
        盾牌标识.sortingOrder = (int)(transform.position.y * -100f);
    }

    private void 行动_动画更新()
    {
        // The sign of 判断_当前方向 mirrors the unit horizontally, while 属性修正_尺寸 scales it evenly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画_等级 = 0;
            // Animation names are the state name with "0" appended, for example "attack0".
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画_等级.ToString(), -1f, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            // Stand uses 移动速度 and attack uses 攻击速度 as the rate factor. The 0.8–1.2 random factor
            // is drawn again every frame.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        // A target that fails 判断_目标判断 is dropped. The nearer-than test cannot reject it, because
        // it is the current target itself.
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
        // The interval counts up at the speed-modified rate and stops once it reaches 攻击_间隔上限; it
        // may pass the limit by one frame's step.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                break;
            case "attack":
                // If attacking becomes disabled mid-attack, the unit returns to stand. The cleared
                // animation name forces the stand animation to fade in.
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
    /// Skips row 0. Each candidate in the row that passes 判断_目标判断 replaces the target. Because that
    /// check demands a strictly nearer edge distance than the current target, the loop ends on the
    /// nearest enemy, and ties keep the earlier one.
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
            // Pools rows 判断_行-1, 判断_行 and 判断_行+1, skipping any row the manager returns as null.
            // The count is reset to zero first, so it never accumulates across scans.
            存储列表 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
            {
                存储列表.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                存储列表.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                存储列表.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
            }
            Data_主属性.状态_骑士向日葵BUFF = 0f;
            for (int i = 0; i < 存储列表.Count; i++)
            {
                if (存储列表[i] != null && 判断_目标判断_向日葵(存储列表[i]))
                {
                    Data_主属性.状态_骑士向日葵BUFF++;
                }
            }
            盾牌数字.text = Data_主属性.状态_骑士向日葵BUFF.ToString();
            盾牌数字.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 0.02f, 0.02f, 0.02f);
        }
    }

    private void 状态改变_攻击()
    {
        // With a target and a full interval, switches to attack. The cleared name makes 行动_动画更新
        // fade the attack animation in on this same frame.
        if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack")
        {
            状态机_当前动画 = "";
            Data_主属性.状态机_状态 = "attack";
        }
    }

    /// <summary>
    /// Accepts an enemy that is alive, detectable, of collision type 近战, 低矮 or 低空, level with or
    /// ahead of this unit in its facing, and in the same row. Its edge distance |dx| - 判断_厚度 must
    /// be within 攻击_范围 * 属性修正_尺寸. For example, dx 3, 厚度 0.5, 范围 2 and 尺寸 1 give 2.5 &gt; 2, so it
    /// is rejected.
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
        // Any unit other than the current target must be strictly nearer by edge distance, which
        // lets the scan settle on the nearest enemy.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && !(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 < Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Accepts an ally other than itself that is alive, detectable and flagged 种族_向日葵, level with
    /// or behind this unit relative to its facing, within edge distance 7 and at most one row away.
    /// </summary>
    private bool 判断_目标判断_向日葵(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f) || data == Data_主属性)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        if (!data.种族_向日葵)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0f)
        {
            if (!(data.transform.position.x <= transform.position.x))
            {
                return false;
            }
        }
        else if (!(data.transform.position.x >= transform.position.x))
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 7f) || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Restarts the interval at a random value in -0.1..0.1, so the next strike waits
                // about the full 攻击_间隔上限.
                Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                if (Data_主属性.判断_当前目标 != null)
                {
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.常规近战);
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤");
                }
                break;
            case "ATTACK_END":
                // Only leaves "attack", so a state set elsewhere during the animation is not
                // overwritten.
                if (Data_主属性.状态机_状态 == "attack")
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
}
