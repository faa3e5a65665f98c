using UnityEngine;

/// <summary>
/// Keeps the score and exposes the awakened instance through static GetMannger.
/// </summary>
public class Mannger_UI管理器 : MonoBehaviour
{
    public static Mannger_UI管理器 GetMannger;
    // 分数
    public int 分数;

    void Awake()
    {
        GetMannger = this;
    }
}
