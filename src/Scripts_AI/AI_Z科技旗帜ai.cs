/*
 * Runs a unit that never moves or targets anything itself. Each frame it picks a body skin from
 * how far health has fallen, keeps its DragonBones armature facing, scaled and playing the clip
 * for the current state, and sets its draw order from its height on screen. All of this state
 * lives on the shared Data_单位主属性 component, so any script that changes its health, direction or
 * state changes what this one shows. At zero health it spawns four debris pieces once, adds one to
 * the UI score and destroys itself.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_Z科技旗帜ai : MonoBehaviour
{
    // 获取数据主属性
    public Data_单位主属性 Data_主属性;
    // 掉落物
    public GameObject 掉落物_碎片1;
    public GameObject 掉落物_碎片2;
    public GameObject 掉落物_碎片3;
    public GameObject 掉落物_碎片4;
    // 状态机
    public string 状态机_当前动画;
    // 音效
    public List<AudioClip> 音效_受伤 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();


    // 初始化
    void Start()
    {
        // The state is set before the first tick, so the first animation step fades in "stand0".
        Data_主属性.状态机_状态 = "stand";
        // 注册事件
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // 上述代码初始化指定方法
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // The health check runs first, so a skin switched this frame is in place before the
        // animation step. Unity defers Destroy to the end of the frame, so the remaining steps
        // still run once on a dying unit.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    #region 生命值检测
    /// <summary>
    /// The span between 生命值_临界值 and 生命值_上限值 is split into thirds. With 上限值 100 and 临界值 10, skin 0
    /// shows above 69.4, skin 1 from 69.4 down to just above 39.7, and skin 2 from 39.7 down to
    /// just above 10. The != tests switch skins only when the band changes, and the &lt; 3 tests
    /// keep bands 0 and 1 from undoing state 3.
    /// </summary>
    void 行动_生命值检测()
    {
        // 生命值判断，重置，若不符合，注意等于号
        if (Data_主属性.生命值_临界状态 != 0 && Data_主属性.生命值_临界状态 < 3 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值)
        {
            // 切换皮肤0
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 0;
            // 0状态确认
            Data_主属性.生命值_临界状态 = 0;
        }
        // 生命值判断1
        if (Data_主属性.生命值_临界状态 != 1 && Data_主属性.生命值_临界状态 < 3 && 
            Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值 && 
            Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
        {
            // 切换皮肤1
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 1;
            // 1状态确认
            Data_主属性.生命值_临界状态 = 1;
        }
        // 生命值判断2
        if (Data_主属性.生命值_临界状态 != 2 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值 && Data_主属性.生命值_当前值 > Data_主属性.生命值_临界值)
        {
            // 切换皮肤2
            Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 2;
            // 2状态确认
            Data_主属性.生命值_临界状态 = 2;
        }
        // 生命值判断3
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // 无尽创建 units skip the death sound and debris, but they still add score and are
            // destroyed. 音效_死亡 needs at least one clip, because Random.Range(0, Count) indexes it.
            if (!Data_主属性.无尽创建)
            {
                // 状态确认
                if (Data_主属性.生命值_临界状态 < 3)
                {
                    // 输出音效
                    输出.输出_音效(音效_死亡[Random.Range(0, 音效_死亡.Count)]);
                    // 3状态确认，防止缺生命类单位进入OO层时无限生成残骸
                    Data_主属性.生命值_临界状态 = 3;

                    // 掉落物
                    Data_掉落物主属性 碎片1 = Instantiate(掉落物_碎片1, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    // Each piece spawns at the unit's origin with its image mirrored by facing.
                    // The image is lifted by the unit's height plus a size-scaled amount, for
                    // example 1.1 × 属性修正_尺寸 here.
                    碎片1.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    碎片1.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 1.1f * Data_主属性.属性修正_尺寸);
                    碎片1.Y落点 = transform.position.y;
                    碎片1.尺寸 = Data_主属性.属性修正_尺寸;

                    Data_掉落物主属性 碎片2 = Instantiate(掉落物_碎片2, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    碎片2.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    // Pieces 2 and 4 are shifted 0.25 toward the facing side and piece 3 is
                    // shifted 0.25 behind it, so the four pieces fan out over the body.
                    碎片2.图像.transform.localPosition = new Vector2(Data_主属性.判断_当前方向 * 0.25f, Data_主属性.判断_高度 + 0.8f * Data_主属性.属性修正_尺寸);
                    碎片2.Y落点 = transform.position.y;
                    碎片2.尺寸 = Data_主属性.属性修正_尺寸;

                    Data_掉落物主属性 碎片3 = Instantiate(掉落物_碎片3, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    碎片3.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    碎片3.图像.transform.localPosition = new Vector2(Data_主属性.判断_当前方向 * -0.25f, Data_主属性.判断_高度 + 0.8f * Data_主属性.属性修正_尺寸);
                    碎片3.Y落点 = transform.position.y;
                    碎片3.尺寸 = Data_主属性.属性修正_尺寸;

                    Data_掉落物主属性 碎片4 = Instantiate(掉落物_碎片4, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    碎片4.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    碎片4.图像.transform.localPosition = new Vector2(Data_主属性.判断_当前方向 * 0.25f, Data_主属性.判断_高度 + 1.4f * Data_主属性.属性修正_尺寸);
                    碎片4.Y落点 = transform.position.y;
                    碎片4.尺寸 = Data_主属性.属性修正_尺寸;
                }
            }

            // UI修正
            Mannger_UI管理器.GetMannger.分数 += 1;

            // 删除物体
            Destroy(gameObject);
        }
    }
    #endregion
    #region 渲染层修改
    void 行动_层更新()
    {
        // Lower units draw in front. A y of 2.5 gives order -250 and a y of -1 gives 100. The int
        // cast truncates, so units less than 0.01 apart in y can share an order.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    #endregion
    #region 动画更新
    void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // The sign of scale x mirrors the whole unit. For example, direction -1 and size 1.5 give
        // (-1.5, 1.5, 1.5).
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // A fade-in happens only when the state changes. Clip names are the state plus a level
        // suffix, so "stand" plays "stand0", and the fade-out mode fades out other clips in the
        // same layer and group.
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画_等级 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画_等级, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        if (Data_主属性.状态机_状态 == "stand")
        {
            // Idle playback speed is re-rolled every frame at 0.8 to 1.2 times the product of
            // global, move and game speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }
    #endregion
    #region 状态机
    void 行动_状态机()
    {
    }
    #endregion
    #region 事件响应
    /// <summary>
    /// A[3] must hold a boxed int, or the cast throws. Types 1, 2 and 3 play a random hurt clip, so
    /// 音效_受伤 must not be empty.
    /// </summary>
    void 事件响应_伤害(object[] A)
    {
        // 获取伤害类型
        int 伤害类型 = (int)A[3];
        // 类型 爆头 重击 普通伤害
        if (伤害类型 == 2 || 伤害类型 == 3 || 伤害类型 == 1)
        {
            输出.输出_音效(音效_受伤[Random.Range(0, 音效_受伤.Count)]);
        }
    }
    #endregion
    #region 骨骼事件响应
    void 响应_事件响应(string type, EventObject obj)
    {
        string 骨骼事件 = obj.name;
        switch (骨骼事件)
        {

        }
    }
    #endregion
}
