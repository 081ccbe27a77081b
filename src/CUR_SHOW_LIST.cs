/*
 * Serializable wrapper holding displayed-decoration records in a values list.
 */
using System;
using System.Collections.Generic;

// 摆出来的装饰列表
[Serializable]
public class CUR_SHOW_LIST
{
    public List<CUR_SHOW_DEC_DICT> values;
}
