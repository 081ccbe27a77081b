/*
 * Base component for entities, carrying their database id and scene model. limitValue clamps int
 * properties to bounds from the property definitions, looked up under the runtime type's name.
 * AvatarBase's setters on an Avatar therefore use the "Avatar" definitions.
 */
using UnityEngine;

namespace KBEngine
{
    /// <summary>
    /// 实体基类：挂在实体的GameObject上，由EntityManager按名字创建
    /// </summary>
    public class Entity : MonoBehaviour
    {
        public int databaseID;   // 数据库里的id (SQLTableManager分配)
        public GameObject OBJ;   // 实体在场景中的模型

        /// <summary>
        /// 按实体定义里的 MaxValue / MinValue 限制数值
        /// </summary>
        protected int limitValue(string name, int value)
        {
            ProperityList list;
            // With no definition for this type, or no entry for this name, the value is returned
            // unchanged.
            if (!readXML.EntitysProperityList.TryGetValue(GetType().Name, out list) || list[name] == null)
            {
                return value;
            }
            Properity p = list[name];
            // An empty bound string means no bound, and the maximum is applied before the minimum.
            // Example: MaxValue "100" and MinValue "0" turn 130 into 100 and -5 into 0.
            if (p.MaxValue != string.Empty && value > int.Parse(p.MaxValue))
            {
                value = int.Parse(p.MaxValue);
            }
            if (p.MinValue != string.Empty && value < int.Parse(p.MinValue))
            {
                value = int.Parse(p.MinValue);
            }
            return value;
        }
    }
}
