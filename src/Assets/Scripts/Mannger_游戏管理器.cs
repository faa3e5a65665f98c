/*
 * Owns the list of units, which each Data_单位主属性 joins on Awake, along with the global speed factor
 * and the row lookup. Awake publishes this instance through the static GetMannger.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mannger_游戏管理器 : MonoBehaviour
{
    public static Mannger_游戏管理器 GetMannger;
    // 目标集检测错峰
    public float 检测_时间点;
    public float 检测_时间间隔 = 0.1f;
    public float 检测_时间上限 = 0.1f;
    // 游戏属性
    public float 游戏属性_游戏速度 = 1f;
    public int 最大行数 = 5;
    // 场上单位
    public List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();

    void Awake()
    {
        GetMannger = this;
    }

    // 获取一行的单位，行不存在时为 null
    public List<Data_单位主属性> 单位集_获取(int 行)
    {
        // Valid rows run from 1 to 最大行数, so with 5 rows both 0 and 6 give null.
        if (行 < 1 || 行 > 最大行数)
        {
            return null;
        }
        // Destroyed units compare equal to null and are purged before filtering.
        单位集.RemoveAll(单位 => 单位 == null);
        return 单位集.FindAll(单位 => 单位.判断_行 == 行);
    }
}
