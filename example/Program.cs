/*
 * Builds one scene through 场景, seeds the endless-wave counters in PlayerPrefs, runs twelve seconds
 * of frames and prints what is left: each unit's state, health and x, any bullets still flying,
 * the debris count, the shield digit, the score and whether the wave button became usable.
 */
using System;
using UnityEngine;

// 一个场景里的七种行为：豌豆射手与西瓜迫击炮对磁暴履带车，骑士豌豆与骑士向日葵对旗帜与僵尸，无尽波数按钮
场景.新建();
PlayerPrefs.SetInt("无尽_当前波数", 3);
PlayerPrefs.SetInt("无尽_最大波数", 12);
AI_骑士向日葵ai 骑士向日葵 = 场景.骑士向日葵(5, 0);
Data_单位主属性[] 单位集 =
{
    场景.豌豆射手(2, 0).Data_主属性,
    场景.西瓜迫击炮(3, -0.5f).Data_主属性,
    场景.墓碑(3, 9),
    场景.磁暴履带车(2, 10).Data_主属性,
    场景.骑士豌豆(4, 0).Data_主属性,
    场景.僵尸(4, 2),
    场景.向日葵(4, -3),
    场景.向日葵(5, -3),
    场景.向日葵(5, -5),
    骑士向日葵.Data_主属性,
    场景.旗帜(5, 1).Data_主属性,
};
Data_前进波数限制 波数按钮 = 场景.波数按钮(10);

// At 0.02 s a frame, 12 seconds is 600 frames.
场景.运行(12);

Console.WriteLine("12 秒后：");
foreach (Data_单位主属性 单位 in 单位集)
{
    // A destroyed unit compares equal to null, so it prints as 已销毁 and its gameObject is never
    // read.
    Console.WriteLine(单位 == null ? "已销毁" : $"{单位.gameObject.name}：状态 {单位.状态机_状态 ?? "-"}，生命值 {单位.生命值_当前值}，x {单位.transform.position.x:0.00}");
}
foreach (Data_子弹主属性 子弹 in UnityEngine.Object.FindObjectsOfType<Data_子弹主属性>())
{
    Console.WriteLine($"{子弹.gameObject.name}：行 {子弹.判断_行}，速度 {子弹.移动_移动速度:0.00}，方向 ({子弹.移动_方向.x:0.00}, {子弹.移动_方向.y:0.00})");
}
Console.WriteLine($"残骸 {UnityEngine.Object.FindObjectsOfType<Data_掉落物主属性>().Length} 块");
Console.WriteLine($"骑士向日葵盾牌数字 {骑士向日葵.盾牌数字.text}");
Console.WriteLine($"分数 {Mannger_UI管理器.GetMannger.分数}");
Console.WriteLine($"前进波数按钮可用 {波数按钮.按钮.interactable}");
