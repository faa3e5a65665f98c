/*
 * Runs a unit that walks along its row, stops at an enemy ahead and fires attacks that hit every
 * enemy in reach on its own row and the two beside it. A repeating scan, started on a staggered
 * delay, picks a blocking target and starts attacks once the cooldown is full. Update advances
 * health stages, the state machine, animation and draw order, and DragonBones frame events do the
 * hitting, the sounds, the return to idle and the removal. The states stand, walk, attack, death,
 * bt, stand_bt and attack_bt live in Data_主属性.状态机_状态, which the scan, the frame events and the
 * per-frame code all read and write.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_Z科技磁暴履带车ai : MonoBehaviour
{
    // 获取数据主属性
    public Data_单位主属性 Data_主属性;
    // 掉落物
    public GameObject 掉落物_碎片1;
    public GameObject 掉落物_碎片2;
    public GameObject 掉落物_碎片3;
    // 物体
    public GameObject 物体_子弹;
    public GameObject 物体_特效;
    // 状态机
    public string 状态机_当前动画;
    // 音效
    public List<AudioClip> 音效_爆胎 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_铁桶 = new List<AudioClip>();
    // 移动速率
    public float 移动速率;


    // 初始化
    void Start()
    {
        #region 目标集判断实例化
        // The scan start delay comes from a counter shared through the game manager. Each spawn
        // pushes the counter forward by one frame's time and wraps it to 0 past 检测_时间上限, so units
        // created on different frames scan at different offsets. For example, a cap of 0.5 at
        // about 0.016 per frame gives roughly 31 distinct offsets.
        Mannger_游戏管理器 游戏管理器 = Mannger_游戏管理器.GetMannger;
        // 目标集判断实例化
        InvokeRepeating("行动_目标集判断", 游戏管理器.检测_时间点, 游戏管理器.检测_时间间隔);
        游戏管理器.检测_时间点 += Time.deltaTime;
        if (游戏管理器.检测_时间点 > 游戏管理器.检测_时间上限)
        {
            游戏管理器.检测_时间点 = 0;
        }
        #endregion
        Data_主属性.状态机_状态 = "stand";
        // 注册事件
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // 上述代码初始化指定方法
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy is only called from the DEATH frame event, so every step here keeps running
        // through the death clip.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    #region 生命值检测
    /// <summary>
    /// Health has two stages. Skin 1 appears at the midpoint between 临界值 and 上限值; for example, 上限值
    /// 200 and 临界值 50 give 125. At 临界值 itself (the 0f factor) come the death sound, debris and the
    /// death state. 生命值_临界状态 moving 0→1→2 makes each stage fire once, and since both checks run in
    /// order, one large hit can pass both in the same frame.
    /// </summary>
    void 行动_生命值检测()
    {
        // 生命值判断1
        if (Data_主属性.生命值_临界状态 == 0 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.5f + Data_主属性.生命值_临界值)
        {
            // 切换皮肤1
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 1;
            // 1状态确认
            Data_主属性.生命值_临界状态 = 1;
        }
        // 生命值判断2
        if (Data_主属性.生命值_临界状态 == 1 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0f + Data_主属性.生命值_临界值)
        {
            // 输出音效
            输出.输出_音效(音效_死亡[Random.Range(0, 音效_死亡.Count)]);

            // 无尽创建 units still play the death sound and enter death, but drop no debris.
            if (!Data_主属性.无尽创建)
            {
                // 掉落物
                Data_掉落物主属性 碎片1 = Instantiate(掉落物_碎片1, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                碎片1.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                碎片1.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 1f * Data_主属性.属性修正_尺寸);
                碎片1.Y落点 = transform.position.y;
                碎片1.尺寸 = Data_主属性.属性修正_尺寸;

                Data_掉落物主属性 碎片2 = Instantiate(掉落物_碎片2, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                碎片2.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                碎片2.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 1.4f * Data_主属性.属性修正_尺寸);
                碎片2.Y落点 = transform.position.y;
                碎片2.尺寸 = Data_主属性.属性修正_尺寸;
            }

            Data_主属性.状态机_状态 = "death";
            // State 2 stops stage 2 from firing again, and removal waits for the DEATH event of
            // the death clip.
            Data_主属性.生命值_临界状态 = 2;
        }
        // 生命值判断3
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // Health at or below zero forces death every frame, whatever the stage, without sound
            // or debris.
            Data_主属性.状态机_状态 = "death";
        }
    }
    #endregion
    #region 渲染层修改
    void 行动_层更新()
    {
        // Lower y draws in front. For example, y 2.5 gives order -250.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    #endregion
    #region 动画更新
    void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画_等级 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画_等级, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        // Each rate is re-rolled every frame. The _bt variants share the speeds of their base
        // states.
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_bt")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "walk")
        {
            // Walk speed is divided by size, so size 2 plays the walk cycle at half speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 / Data_主属性.属性修正_尺寸 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack" || Data_主属性.状态机_状态 == "attack_bt")
        {
            // Attack clips use attack speed instead of move speed and play at 1.3 to 1.4 times the
            // product.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(1.3f, 1.4f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            // Death ignores move and attack modifiers.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }
    #endregion
    #region 状态机
    /// <summary>
    /// The state machine runs each frame. It drops stale targets, lets a walker stop at a target or
    /// an idler start walking when the way is clear, fills the attack cooldown, and then applies
    /// per-state behaviour. The actual attack start comes from the scan in 行动_目标集判断.
    /// </summary>
    void 行动_状态机()
    {
        // 当前状态检测
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }
        #region 改变至攻击状态
        // The state is read once, so a walker stopped by 状态改变_攻击 this frame is not considered for
        // walking again until the next frame.
        string 当前状态 = Data_主属性.状态机_状态;
        if (Data_主属性.特征_无法攻击 == false)
        {
            if (当前状态 == "stand" || 当前状态 == "walk")
            {
                状态改变_攻击();
            }
        }
        #endregion
        #region 改变至移动状态
        if (Data_主属性.特征_无法移动 == false)
        {
            if (当前状态 == "stand")
            {
                状态改变_移动();
            }
        }
        #endregion
        // 重置移动检测系数
        if (当前状态 != "walk")
        {
            移动速率 = 0;
        }
        // 重置攻击间隔检测
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown fills with scaled time and can overshoot 攻击_间隔上限 by one step. The scan
            // needs it full, and the ATTACK event resets it to 0.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        #region 各种状态
        switch (Data_主属性.状态机_状态)
        {
            // "bt" is handled once: it becomes stand_bt, movement is locked through 状态_无法移动, and a
            // sound plays. stand_bt and attack_bt have no case here, so they never translate.
            case "bt":
                Data_主属性.状态机_状态 = "stand_bt";
                Data_主属性.状态_无法移动 = true;
                输出.输出_音效(音效_爆胎[Random.Range(0, 音效_爆胎.Count)]);
                break;
            case "stand":
                break;
            case "walk":
                if (Data_主属性.特征_无法移动)
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                else
                {
                    // A unit that cannot attack stops in front of a target instead of walking on.
                    if (Data_主属性.特征_无法攻击 && Data_主属性.判断_当前目标 != null)
                    {
                        Data_主属性.状态机_状态 = "stand";
                    }
                    else
                    {
                        // Movement is along x only, with the sign taken from facing. For example,
                        // speed 2 with all modifiers 1 at 60 fps moves about 0.033 per frame.
                        transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度 * Data_主属性.属性修正_移动速度 * Data_主属性.属性修正_全局速度 * Time.deltaTime *
                        Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
                    }
                }
                break;
            case "attack":
                // During the attack clip the unit keeps advancing while nothing blocks it, so it
                // can fire on the move.
                if (Data_主属性.判断_当前目标 == null && Data_主属性.特征_无法移动 == false)
                {
                    transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度 * Data_主属性.属性修正_移动速度 * Data_主属性.属性修正_全局速度 * Time.deltaTime *
                    Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
                }
                if (Data_主属性.特征_无法攻击)
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":

                break;
        }
        #endregion
    }
    #endregion
    #region 检测目标集生成
    void 行动_目标集判断()
    {
        // 老的目标判断
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 存储列表 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 存储列表.Count; i++)
            {
                if (存储列表[i] != null)
                {
                    if (判断_目标判断(存储列表[i]) == true)
                    {
                        Data_主属性.判断_当前目标 = 存储列表[i];
                    }
                }
            }
        }

        // 目标判断 攻击范围
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.生命值_当前值 > Data_主属性.生命值_临界值)
        {
            // The unit's own row and the rows above and below are merged, and a null row from
            // 单位集_获取 is skipped.
            List<Data_单位主属性> 目标集_数据 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
            {
                目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
            }
            for (int i = 0; i < 目标集_数据.Count; i++)
            {
                if (目标集_数据[i] != null)
                {
                    // The first enemy in range decides, and the break ends the scan even when the
                    // unit is already attacking. Clearing 状态机_当前动画 guarantees that the next
                    // 行动_动画更新 fades in the attack clip.
                    if (判断_目标判断_范围(目标集_数据[i]) == true)
                    {
                        if (Data_主属性.状态机_状态 != "attack")
                        {
                            if (Data_主属性.状态机_状态 != "attack_bt")
                            {
                                if (Data_主属性.状态机_状态 == "stand_bt")
                                {
                                    状态机_当前动画 = "";
                                    Data_主属性.状态机_状态 = "attack_bt";
                                }
                                else
                                {
                                    状态机_当前动画 = "";
                                    Data_主属性.状态机_状态 = "attack";
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
    #endregion
    #region 状态机
    /// <summary>
    /// This only halts a walker that has a blocking target.
    /// </summary>
    void 状态改变_攻击()
    {
        if (Data_主属性.判断_当前目标 != null && Data_主属性.状态机_状态 == "walk")
        {
            Data_主属性.状态机_状态 = "stand";
        }
    }
    void 状态改变_移动()
    {
        // Walking resumes only when no blocking target is held.
        if (Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.状态机_状态 = "walk";
        }
    }
    #endregion
    #region 目标集判断
    /// <summary>
    /// This check is used for starting and landing attacks, and it ignores facing. A target fails
    /// if it is dead, on the same side, undetectable, neither ground nor low-air, more than one row
    /// away, or too far: horizontal gap minus its 判断_厚度 must not exceed 攻击_范围 × size. For example,
    /// a gap of 5, thickness 0.5, range 4 and size 1 give 4.5 &gt; 4, which is out of range.
    /// </summary>
    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        bool boo = true;

        // 判断目标死亡
        if (data.生命值_当前值 <= 0)
        {
            boo = false;
        }
        // 判断目标阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            boo = false;
        }
        // 判断目标特性
        if (data.特性_无法被单位检测)
        {
            boo = false;
        }
        // 判断目标位置
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            boo = false;
        }
        // 判断目标距离
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            boo = false;
        }
        // 判断目标层
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            boo = false;
        }

        return boo;
    }
    /// <summary>
    /// The blocking check is stricter than the range check. The target must be on the facing side,
    /// in the same row, and within a fixed 1.5 × size after subtracting its thickness; for example,
    /// size 1.2 gives a reach of 1.8.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        bool boo = true;

        // 判断目标死亡
        if (data.生命值_当前值 <= 0)
        {
            boo = false;
        }
        // 判断目标阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            boo = false;
        }
        // 判断目标特性
        if (data.特性_无法被单位检测)
        {
            boo = false;
        }
        // 判断目标位置
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            boo = false;
        }
        // 判断目标方向
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x)
            {
                boo = false;
            }
        }
        else
        {
            if (data.transform.position.x > transform.position.x)
            {
                boo = false;
            }
        }
        // 判断目标距离
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > 1.5f * Data_主属性.属性修正_尺寸)
        {
            boo = false;
        }
        // 判断目标层
        if (data.判断_行 != Data_主属性.判断_行)
        {
            boo = false;
        }
        return boo;
    }
    #endregion
    #region 事件响应
    void 事件响应_伤害(object[] A)
    {
        // 获取伤害类型
        int 伤害类型 = (int)A[3];
        // 类型 爆头 重击 普通伤害
        if (伤害类型 == 2 || 伤害类型 == 3 || 伤害类型 == 1)
        {
            输出.输出_音效(音效_铁桶[Random.Range(0, 音效_铁桶.Count)]);
        }
    }
    #endregion
    #region 骨骼事件响应
    /// <summary>
    /// DragonBones frame events from the clips drive the combat timing, so hits, sounds, the return
    /// to idle and removal line up with the animation.
    /// </summary>
    void 响应_事件响应(string type, EventObject obj)
    {
        string 骨骼事件 = obj.name;
        switch (骨骼事件)
        {
            case "ATTACK":
                // 重置攻击间隔
                Data_主属性.攻击_间隔 = 0;

                // Every enemy in range across the three rows is hit, not just the first one.
                List<Data_单位主属性> 目标集_数据 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                {
                    目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    目标集_数据.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                for (int i = 0; i < 目标集_数据.Count; i++)
                {
                    if (目标集_数据[i] != null)
                    {
                        if (判断_目标判断_范围(目标集_数据[i]) == true)
                        {
                            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                            // 生成子弹
                            GameObject 子弹_数据1 = Instantiate(物体_子弹, transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0), Quaternion.identity);
                            子弹_数据1.transform.up = (目标集_数据[i].transform.position + new Vector3(0, 目标集_数据[i].判断_身高, 0) - (transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0))).normalized;
                            子弹_数据1.transform.localScale = new Vector3(1, Vector2.Distance(目标集_数据[i].transform.position + new Vector3(0, 目标集_数据[i].判断_身高, 0), (transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0))) / 3.8f, 1);

                            // 生成特效
                            Instantiate(物体_特效, 目标集_数据[i].transform.position + new Vector3(0, 目标集_数据[i].判断_身高, 0), Quaternion.identity);

                            // 施加伤害
                            bool 防具已结算 = false;
                            if (目标集_数据[i].防具_特性_仅前端保护 || 目标集_数据[i].防具_特性_仅局部保护)
                            {
                                防具已结算 = true;
                                输出.输出_防具伤害(gameObject, 目标集_数据[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.闪电, 伤害_弹药类型.特殊弹药);
                            }
                            输出.输出_伤害(gameObject, 目标集_数据[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.闪电, 伤害_弹药类型.特殊弹药, 防具已结算);
                            // 施加状态
                            输出.输出_状态(目标集_数据[i].gameObject, "受伤", 0.1f);
                            // Stun is only applied to targets that are not bosses, not immune to
                            // negative effects and not mechanical.
                            if (目标集_数据[i].判断_Boss == false)
                            {
                                if (目标集_数据[i].特性_免疫负面效果 == false && 目标集_数据[i].判断_机械 == false)
                                {
                                    输出.输出_状态(目标集_数据[i].gameObject, "眩晕", 0.5f);
                                }
                            }
                        }
                    }
                }
                break;
            case "ATTACK_SOUND":
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                break;
            case "DEATH":
                // 删除主体
                Destroy(gameObject);
                break;
            case "ATTACK_END":
                // The attack ends back in the idle state matching its variant, so the bt lock
                // carries over.
                if (Data_主属性.状态机_状态 == "attack_bt")
                {
                    Data_主属性.状态机_状态 = "stand_bt";
                }
                else
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
        }
    }
    #endregion
}
