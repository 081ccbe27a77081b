/*
 * Wraps a List<T> for game data such as equipment, items or skills, with add, remove, indexing and
 * count; SetList swaps out the whole backing list.
 */
using UnityEngine;
using System.Collections.Generic;

// 数据列表　比如装备　物品　技能　该类为管理数据列表
public  class DataList<T>
{
    // 列表
    protected List<T> items;
    public DataList()
    {
        items = new List<T>();
    }

    // 设置数据　传入list赋值给列表 用于读表数据到列表
    public void SetList(List<T> newList)
    {
        // Keeps the caller's list itself, not a copy, so the caller's later edits show up here.
        items = newList;
    }

    // 添加数据
    public void Add(T p)
    {
        items.Add(p);
    }

    // 移除数据
    public void Remove(T p)
    {
        items.Remove(p);
    }

    // 移除数据 根据Index
    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }

    // 根据Index 获取列表数据
    public T this[int index]
    {
        get
        {
            return items[index];
        }
        set
        {
            items[index] = value;
        }
    }

    // 获取列表数据数量
    public int Count
    {
        get
        {
            return items.Count;
        }
    }
}
