/*
 * Creates entities as child GameObjects of the manager and fills them from their table rows.
 * createEntity adds the component whose type has the entity's name and asks SQLTableManager for a
 * new row when dbid is 0. It then reads the saved columns and sets every defined property by
 * reflection, so the setters' clamping and valueChange events run during loading.
 * createAccountEntity reuses the first stored Account row or creates one. createLocalEntity always
 * creates a new row, then overwrites the listed members with props, which raises their events a
 * second time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using KBEngine;
using SQLiter;
using UnityEngine;

/// <summary>
/// 实体管理器：按名字创建实体，从 entity_名字 表读出存档属性 (定义见 entity_defs)
/// </summary>
public class EntityManager : MonoBehaviour
{
    public Entity Player;   // 玩家 (猫)
    public Space Space;     // 当前地图

    /// <summary>
    /// 创建账号实体：已有账号就读出来，没有就新建
    /// </summary>
    public GameObject createAccountEntity()
    {
        // Only the first account id is used.
        List<string> ids = SQLiteTT.Instance.qure("SELECT id FROM entity_Account", 1);
        return createEntity("Account", ids.Count > 0 ? int.Parse(ids[0]) : 0).gameObject;
    }

    /// <summary>
    /// 创建一个新的本地实体，props 是初始值
    /// </summary>
    public GameObject createLocalEntity(string entityName, Dictionary<string, object> props)
    {
        Entity entity = createEntity(entityName, 0);
        foreach (KeyValuePair<string, object> pair in props)
        {
            setMember(entity, pair.Key, pair.Value);
        }
        return entity.gameObject;
    }

    /// <summary>
    /// 按名字创建实体，dbid 为 0 时在表里新建一行 (默认值)，否则读出那一行
    /// </summary>
    public Entity createEntity(string entityName, int dbid)
    {
        GameObject go = new GameObject(entityName);
        go.transform.SetParent(transform);   // 跟着管理器一起跨场景
        // The name must resolve through Type.GetType to a component type deriving from Entity.
        Entity entity = go.AddComponent(Type.GetType(entityName)) as Entity;

        SQLTableManager tableManager = GetInstance<SQLTableManager>.Instance();
        if (dbid == 0)
        {
            dbid = tableManager.addNewEntityInfoToTable(entityName);
        }
        entity.databaseID = dbid;

        ProperityList allProperity = readXML.EntitysProperityList[entityName];
        List<Properity> saved = allProperity[true];
        List<string> row = tableManager.GetAllValue("entity_" + entityName, dbid.ToString(), saved.Count);
        // Every defined property gets a value, saved or not. A persistent one takes the column at
        // its position in the saved list, so the third saved property reads row[2]. All other
        // properties, and every property when no row is found, take their Default.
        for (int i = 0; i < allProperity.Count(); i++)
        {
            Properity p = allProperity[i];
            int index = saved.IndexOf(p);
            string value = p.Persistence && row != null ? row[index] : p.Default;
            setMember(entity, p.name, toValue(p.Type, value));
        }
        return entity;
    }

    /// <summary>
    /// 把表里的文字转成属性的类型
    /// </summary>
    object toValue(string type, string value)
    {
        if (!readXML.isNorType(type))
        {
            // Non-basic types are stored as unencrypted JSON, matching save_all; an empty column
            // gives null.
            return value == string.Empty ? null : JsonData.GetData(value, type);
        }
        // Basic types are stored encrypted, so they are decrypted before parsing; any other basic
        // type is returned as the decrypted text.
        value = GameManager.Decrypt(value);
        switch (type)
        {
            case "int": return Util.GetIntValue(value);
            case "float": return Util.GetFloatValue(value);
            case "bool": return bool.Parse(value);
            case "Vector3": return Util.GetVector3Value(value);
        }
        return value;
    }

    /// <summary>
    /// 按名字给实体的属性或字段赋值 (属性的 set 会限制范围并发出 valueChange 事件)
    /// </summary>
    void setMember(Entity entity, string name, object value)
    {
        // A writable property is preferred over a field; a name that matches neither is skipped
        // without error.
        PropertyInfo property = entity.GetType().GetProperty(name);
        if (property != null && property.CanWrite)
        {
            property.SetValue(entity, value);
            return;
        }
        FieldInfo field = entity.GetType().GetField(name);
        if (field != null)
        {
            field.SetValue(entity, value);
        }
    }
}
