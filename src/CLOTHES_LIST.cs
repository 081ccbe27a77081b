/*
 * Serializable wrapper holding a list of clothing records in values.
 */
using System;
using System.Collections.Generic;

// 衣服列表
[Serializable]
public class CLOTHES_LIST
{
    public List<CLOTHES_DICT> values;
}
