/*
 * Map entity holding a name and spawn position set through Set_ methods. spaceID exposes the
 * entity's databaseID. addSpaceGeometryMapping fires a KBEngine event of the same name for whoever
 * listens for it.
 */
using KBEngine;
using UnityEngine;

/// <summary>
/// 地图实体：地图名字和出生点来自 entity_defs/Space 的默认值
/// </summary>
public class Space : SpaceBase {
    public string   spaceName;
    public Vector3  spawnPos;

    /// <summary>
    /// The map's id is its database id; no separate id is stored.
    /// </summary>
    public int spaceID { get { return databaseID; } }
    public string SpaceName { get { return spaceName; } }

    public void Set_spaceName (string data){
        spaceName = data;
    }

    public void Set_spawnPos (Vector3 data){
        spawnPos = data;
    }

    /// <summary>
    /// 地图加载好了，通知地图管理器 (Map_xinshoucun_Manager.addSpaceGeometryMapping)
    /// </summary>
    public void addSpaceGeometryMapping()
    {
        // Any handler registered for this event name runs; the map itself keeps no state about
        // being loaded.
        KBEngine.Event.fireOut("addSpaceGeometryMapping");
    }

}
