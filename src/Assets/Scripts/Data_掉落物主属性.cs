/*
 * Plain data for a debris piece: its image child, landing y and size.
 */
using UnityEngine;

public class Data_掉落物主属性 : MonoBehaviour
{
    // 图像（子物体）
    public Transform 图像;
    public float Y落点;
    public float 尺寸;
}
