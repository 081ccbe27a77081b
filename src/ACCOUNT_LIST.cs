/*
 * Serializable wrapper holding a list of ACCOUNT_DICT records in values.
 */
using System;
using System.Collections.Generic;

// 账号列表
[Serializable]
public class ACCOUNT_LIST
{
    public List<ACCOUNT_DICT> values;
}
