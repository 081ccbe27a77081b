/*
 * Serializable record of a displayed decoration's id and scene number.
 */
using System;

// 当前摆出来的装饰
[Serializable]
public class CUR_SHOW_DEC_DICT
{
    public int decorateID;
    public int scene;
}
