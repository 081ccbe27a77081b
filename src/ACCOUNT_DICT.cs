/*
 * Serializable account record pairing a database id with a name.
 */
using System;

// 账号信息
[Serializable]
public class ACCOUNT_DICT
{
    public int dbid;
    public string name;
}
