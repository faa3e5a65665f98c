/*
 * Drives a unit that fires three shells per attack, using a stand/attack state machine on a
 * DragonBones armature. Each frame Update checks health, advances the state machine and cooldown,
 * and syncs scale, animation and sort order. Separately, a timed repeating scan picks a target
 * from the unit's row and both neighbouring rows, preferring ordinary units over obstacles. The
 * armature's ATTACK frame event spawns shells aimed around the target, or around the unit when
 * there is none; ATTACK_END returns to stand and DEATH destroys the object. All shared state lives
 * on Data_主属性.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using UnityEngine.Rendering;

public class AI_西瓜迫击炮ai : MonoBehaviour
{
	public Data_单位主属性 Data_主属性;
	public GameObject 物体_子弹;
	public Text 子弹名字;

	/// <summary>
	/// One clip is chosen at random for each ATTACK frame event.
	/// </summary>
	public List<AudioClip> 音效_攻击 = new List<AudioClip>();

	/// <summary>
	/// Name of the state whose animation was last faded in; 行动_动画更新 compares it with 状态机_状态 each
	/// frame, so setting it to an empty string forces the animation to fade in again.
	/// </summary>
	public string 状态机_当前动画;

	private void Start()
	{
		Mannger_游戏管理器 游戏管理器 = Mannger_游戏管理器.GetMannger;
		// Each new unit takes the manager's current 检测_时间点 as its first scan delay, then pushes it
		// forward by one frame and wraps it to 0 past 检测_时间上限, so units spawned together don't all
		// scan on the same frame.
		InvokeRepeating("行动_目标集判断", 游戏管理器.检测_时间点, 游戏管理器.检测_时间间隔);
		游戏管理器.检测_时间点 += Time.deltaTime;
		if (游戏管理器.检测_时间点 > 游戏管理器.检测_时间上限)
		{
			游戏管理器.检测_时间点 = 0f;
		}
		Data_主属性.状态机_状态 = "stand";
		// Frame events from the armature drive the ATTACK, ATTACK_END and DEATH handling in
		// 响应_事件响应.
		Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
		// Runs one frame of logic right away so scale, position and the stand animation are
		// applied without waiting for the next Update.
		Update();
	}

	private void Update()
	{
		行动_生命值检测();
		行动_状态机();
		行动_动画更新();
		行动_层更新();
	}

	private void 行动_生命值检测()
	{
		if (Data_主属性.生命值_当前值 <= 0)
		{
			Destroy(gameObject);
		}
	}

	private void 行动_层更新()
	{
		// Higher y gives a lower order, so units nearer the bottom draw in front; y = 1.5 gives
		// order −150.
		Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
	}

	private void 行动_动画更新()
	{
		Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
		Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);
		if (Data_主属性.状态机_状态 != 状态机_当前动画)
		{
			状态机_当前动画 = Data_主属性.状态机_状态;
			int layer = 0;
			// Animation names are the state plus the layer number, so "attack" fades in "attack0".
			Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + layer, -1f, -1, layer, null, AnimationFadeOutMode.SameLayerAndGroup);
		}
		if (Data_主属性.状态机_状态 == "stand")
		{
			// The 0.8–1.2 factor is drawn again every frame, so playback speed jitters rather than
			// staying fixed.
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
		}
		if (Data_主属性.状态机_状态 == "attack")
		{
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
		}
	}

	private void 行动_状态机()
	{
		// A target is kept only while it still passes either the ordinary check or the obstacle
		// check.
		if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标) && !判断_目标判断_障碍物(Data_主属性.判断_当前目标))
		{
			Data_主属性.判断_当前目标 = null;
		}
		string state = Data_主属性.状态机_状态;
		Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
		if (!Data_主属性.特征_无法攻击 && state == "stand")
		{
			状态改变_攻击();
		}
		// The cooldown grows with scaled time until it reaches 攻击_间隔上限; both the attack transition
		// and the target scan wait for it.
		if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
		{
			Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		// Leaves an attack when the unit becomes unable to attack; clearing the animation name
		// makes stand fade in again.
		if (Data_主属性.状态机_状态 == "attack" && Data_主属性.特征_无法攻击)
		{
			状态机_当前动画 = "";
			Data_主属性.状态机_状态 = "stand";
		}
	}

	private void 行动_目标集判断()
	{
		// Scans only when the cooldown is full and the row is nonzero; candidates come from the
		// unit's own row and the rows directly above and below, skipping any row for which the
		// manager returns null.
		if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
		{
			List<Data_单位主属性> list = new List<Data_单位主属性>();
			if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
			{
				list.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
			{
				list.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
			{
				list.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
			}
			// Ordinary units win over obstacles: once a non-obstacle target is set, the else
			// branch is skipped because that target is not an obstacle, so an obstacle can only
			// fill an empty slot or replace another obstacle.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == null)
				{
					continue;
				}
				if (判断_目标判断(list[i]))
				{
					Data_主属性.判断_当前目标 = list[i];
				}
				if (Data_主属性.判断_当前目标 == null)
				{
					if (判断_目标判断_障碍物(list[i]))
					{
						Data_主属性.判断_当前目标 = list[i];
					}
				}
				else if (Data_主属性.判断_当前目标.判断_障碍物 && 判断_目标判断_障碍物(list[i]))
				{
					Data_主属性.判断_当前目标 = list[i];
				}
			}
		}
	}

	private void 状态改变_攻击()
	{
		if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack")
		{
			状态机_当前动画 = "";
			Data_主属性.状态机_状态 = "attack";
		}
	}

	/// <summary>
	/// Accepts only living enemy obstacles of the four listed collision types that are ahead in the
	/// facing direction, within range scaled by size and in the same row. A different candidate
	/// must also be nearer than the current target after subtracting each one's 厚度: a candidate at
	/// distance 4 with 厚度 1 scores 3 and beats a target at 3.5 with 厚度 0.
	/// </summary>
	private bool 判断_目标判断_障碍物(Data_单位主属性 data)
	{
		if (!(data.生命值_当前值 > 0f))
		{
			return false;
		}
		if (Data_主属性.判断_阵营 == data.判断_阵营)
		{
			return false;
		}
		if (data.特性_无法被单位检测 || !data.判断_障碍物)
		{
			return false;
		}
		if (data.判断_碰撞类型 != 单位_碰撞类型.近战 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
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
		if (!(Vector2.Distance(transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) || data.判断_行 != Data_主属性.判断_行)
		{
			return false;
		}
		if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && !(Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 < Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same test for non-obstacle units, except that rows one above or below also pass, and
	/// nearness is compared only against a current target that is not an obstacle, so any valid
	/// unit replaces an obstacle target.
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
		if (data.特性_无法被单位检测 || data.判断_障碍物)
		{
			return false;
		}
		if (data.判断_碰撞类型 != 单位_碰撞类型.近战 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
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
		if (!(Vector2.Distance(transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
		{
			return false;
		}
		if (Data_主属性.判断_当前目标 != null && !Data_主属性.判断_当前目标.判断_障碍物 && data != Data_主属性.判断_当前目标 && !(Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 < Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度))
		{
			return false;
		}
		return true;
	}

	private void 响应_事件响应(string type, EventObject obj)
	{
		switch (obj.name)
		{
		case "ATTACK":
		{
			float 落点_X = transform.position.x + Data_主属性.判断_当前方向 * 10f;
			// Restarts the cooldown near zero with ±0.2 jitter, so the next attack comes after
			// roughly 攻击_间隔上限 of scaled time.
			Data_主属性.攻击_间隔 = Random.Range(-0.2f, 0.2f);
			输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
			for (int i = 0; i < 3; i++)
			{
				GameObject 子弹 = Instantiate(物体_子弹, transform.position, Quaternion.identity);
				Data_子弹主属性 data_子弹主属性 = 子弹.transform.GetComponent<Data_子弹主属性>();
				data_子弹主属性.判断_阵营 = Data_主属性.判断_阵营;
				data_子弹主属性.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
				data_子弹主属性.生命值_上限值 = 1f;
				data_子弹主属性.生命值_当前值 = 1f;
				// Integer Random.Range excludes the upper bound, so the row offset is −1, 0 or 1.
				int 行_偏移 = Random.Range(-1, 2);
				data_子弹主属性.判断_速度倍率 = Random.Range(0.8f, 1.2f);
				data_子弹主属性.判断_高度 = 2.4f * Data_主属性.属性修正_尺寸;
				// Higher launch points get a smaller upward speed: size 1 gives height 2.4 and
				// upward speed 27.6.
				data_子弹主属性.移动_高度速度 = 30f - data_子弹主属性.判断_高度;
				data_子弹主属性.判断_当前方向 = Data_主属性.判断_当前方向;
				if (Data_主属性.判断_当前目标 == null)
				{
					// With no target, shells land around the unit itself, and an offset that would
					// leave rows 1 to 最大行数 falls back to 0.
					if (行_偏移 == -1 && Data_主属性.判断_行 - 1 < 1)
					{
						行_偏移 = 0;
					}
					if (行_偏移 == 1 && Data_主属性.判断_行 + 1 > Mannger_游戏管理器.GetMannger.最大行数)
					{
						行_偏移 = 0;
					}
					data_子弹主属性.判断_行 = Data_主属性.判断_行 + 行_偏移;
					落点_X = Data_主属性.transform.position.x + Random.Range(-3f, 3f);
					float 落点_Y = Data_主属性.transform.position.y;
					if (行_偏移 == -1)
					{
						落点_Y = Data_主属性.transform.position.y - 2.5f;
					}
					if (行_偏移 == 1)
					{
						落点_Y = Data_主属性.transform.position.y + 3f;
					}
					data_子弹主属性.移动_移动速度 = Mathf.Abs(data_子弹主属性.transform.position.x - 落点_X) * 0.95f * data_子弹主属性.判断_速度倍率;
					data_子弹主属性.移动_方向 = new Vector3(Data_主属性.判断_当前方向, (Data_主属性.transform.position.y - transform.position.y + (落点_Y - Data_主属性.transform.position.y)) / data_子弹主属性.移动_移动速度 * data_子弹主属性.判断_速度倍率, 0f);
				}
				else
				{
					if (行_偏移 == 1 && Data_主属性.判断_当前目标.判断_行 + 1 > Mannger_游戏管理器.GetMannger.最大行数)
					{
						行_偏移 = 0;
					}
					if (行_偏移 == -1 && Data_主属性.判断_当前目标.判断_行 - 1 < 1)
					{
						行_偏移 = 0;
					}
					// With a target, the offset is clamped against the target's row, and the
					// landing point is spread ±3 around the target's x, 2.5 lower or 3 higher for
					// an adjacent row.
					data_子弹主属性.判断_行 = Data_主属性.判断_当前目标.判断_行 + 行_偏移;
					落点_X = Data_主属性.判断_当前目标.transform.position.x + Random.Range(-3f, 3f);
					float 落点_Y = Data_主属性.判断_当前目标.transform.position.y;
					if (行_偏移 == -1)
					{
						落点_Y = Data_主属性.判断_当前目标.transform.position.y - 2.5f;
					}
					if (行_偏移 == 1)
					{
						落点_Y = Data_主属性.判断_当前目标.transform.position.y + 3f;
					}
					// Horizontal speed scales with the distance to the landing point: a shell at x
					// 0 landing at x 9 with multiplier 1 gets 9 × 0.95 = 8.55. The vertical
					// component divides the y gap by that speed, so an offset of +1 at equal y
					// gives 3 / 8.55 ≈ 0.35.
					data_子弹主属性.移动_移动速度 = Mathf.Abs(data_子弹主属性.transform.position.x - 落点_X) * 0.95f * data_子弹主属性.判断_速度倍率;
					data_子弹主属性.移动_方向 = new Vector3(Data_主属性.判断_当前方向, (Data_主属性.判断_当前目标.transform.position.y - transform.position.y + (落点_Y - Data_主属性.判断_当前目标.transform.position.y)) / data_子弹主属性.移动_移动速度 * data_子弹主属性.判断_速度倍率, 0f);
				}
				data_子弹主属性.碰撞_碰撞箱上位置 = data_子弹主属性.transform.position.x;
				data_子弹主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
			}
			break;
		}
		case "ATTACK_END":
			// Returning to stand lets 行动_状态机 start the next attack once the cooldown refills.
			Data_主属性.状态机_状态 = "stand";
			break;
		case "DEATH":
			Destroy(gameObject);
			break;
		}
	}
}
