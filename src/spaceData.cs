using KBEngine;
using UnityEngine;

public class spaceData : SpaceBase {
    public string   spaceName;
    public Vector3  spawnPos;

    public void Set_spaceName (string data){
        spaceName = data;
    }

    /// <summary>
    /// Vector3 is a struct, so spawnPos holds its own copy.
    /// </summary>
    public void Set_spawnPos (Vector3 data){
        spawnPos = data;
    }

}
