/*
 * Starts the looping motion on this object once, at Start.
 */
using UnityEngine;

/// <summary>
/// 小游戏棋盘旁边的猫，一直轻轻晃动
/// </summary>
public class catAnimShow : MonoBehaviour
{
    void Start()
    {
        Util.DoBtnLoopAnim(transform, 0.15f);
    }
}
