/*
 * Describes one property by name, type, default, persistence, flags and bounds; every field is a
 * string except persistence. ProperityList keeps these descriptors for lookup by name, index,
 * type, flags or persistence. Each lookup scans the list linearly, and the filters return new
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 属性
/// </summary>
public class Properity
{
    public string name;
    public string Type;
    public string Default;
    public bool Persistence; //是否存档
    public string Flags;
    public string MaxValue;
    public string MinValue;


    public Properity(string _name, string _Type, string _def = "", bool persistence = true, string flags = "public", string _maxValue = "", string _minValue = "")
    {
        this.name = _name;
        this.Type = _Type;
        this.Default = _def;
        this.Persistence = persistence;
        this.Flags = flags;
        this.MaxValue = _maxValue;
        this.MinValue = _minValue;
    }

}

/// <summary>
/// 属性队列
/// </summary>
public class ProperityList
{
    private List<Properity> items;

    public ProperityList()
    {
        this.items = new List<Properity>();
    }

    /// <summary>
    /// 根据名称获取Score
    /// </summary>
    /// <param name="Name">Score的名称</param>
    /// <returns>Score实例</returns>
    public Properity this[string Name]
    {
        get
        {
            // Returns the first property with exactly that name, or null if none matches.
            return items.Find(x => x.name == Name);
        }
    }

    public void Add(Properity p)
    {
        this.items.Add(p);
    }

    public List<Properity> this[string type, string value]
    {
        get
        {
            // Only the keys "Type" and "Flags" are understood; any other key returns null rather
            // than an empty list.
            switch (type)
            {
                case "Type": return items.FindAll(x => x.Type == value);
                case "Flags": return items.FindAll(x => x.Flags == value);
            }
            return null;
        }
    }

    public List<Properity> this[bool value]
    {
        get
        {
            // true returns the properties that are saved, and false returns those that are not.
            return items.FindAll(x => x.Persistence == value);
        }
    }

    public Properity this[int index]
    {
        get
        {
            // Throws ArgumentOutOfRangeException when index is outside 0 to Count()-1.
            return items[index];
        }
    }

    public void print()
    {
        foreach (Properity p in items)
        {
            // The header line is logged once per property, before that property's line. MinValue
            // is not printed.
            UnityEngine.Debug.Log("-----开始打印属性信息------");
            UnityEngine.Debug.Log(p.name + "---" + p.Type + "---" + p.Default + "---" + p.Persistence + "---" + p.Flags + "---" + p.MaxValue);

        }
    }

    public int Count()
    {
        return items.Count;
    }
}
