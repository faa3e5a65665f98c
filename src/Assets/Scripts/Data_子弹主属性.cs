/*
 * Stores a bullet's row, side, health, damage and motion as plain fields, with no behaviour of its
 * own.
 */
using UnityEngine;

public class Data_子弹主属性 : MonoBehaviour
{
    // 判断
    public int 判断_阵营;
    public int 判断_行;
    public int 判断_当前方向;
    public float 判断_高度;
    public float 判断_速度倍率;
    // 生命值
    public float 生命值_上限值;
    public float 生命值_当前值;
    // 攻击
    public float 攻击_伤害值;
    // 移动
    public Vector2 移动_方向;
    public float 移动_移动速度;
    public float 移动_高度速度;
    // 碰撞
    public float 碰撞_碰撞箱上位置;
}
