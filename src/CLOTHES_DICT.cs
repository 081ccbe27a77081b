/*
 * Serializable clothing record holding a clothes id and whether it is equipped.
 */
using System;

// 衣服
[Serializable]
public class CLOTHES_DICT
{
    public int clothesID;
    public bool equip;
}
