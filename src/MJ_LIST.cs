/*
 * Serializable wrapper holding a plain list of integers in values.
 */
using System;
using System.Collections.Generic;

// 整数列表
[Serializable]
public class MJ_LIST
{
    public List<int> values;
}
