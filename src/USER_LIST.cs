/*
 * Serializable wrapper holding ACCOUNT_DICT records in values.
 */
using System;
using System.Collections.Generic;

// 用户列表
[Serializable]
public class USER_LIST
{
    public List<ACCOUNT_DICT> values;
}
