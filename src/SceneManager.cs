/*
 * Room entity: initScene loads the room prefab "scene/" plus its number under this object. If that
 * number is GameManager.Cur_scene, changeScene moves the cat in. changeScene creates the cat model
 * on first use, re-parents it into the room, places it on the room's 出生点 child and asks
 * GameManager to put a mouse. The other methods toggle the whole room or its 灯 and 睡觉特效 children.
 */
using UnityEngine;

/// <summary>
/// 场景 (房间) 实体：加载房间 scene/编号，把猫放进房间
/// </summary>
public class SceneManager : SceneManagerBase
{
    public GameObject sceneOBJ; // 房间

    /// <summary>
    /// 加载第 n 个房间，是当前房间就把猫放进来
    /// </summary>
    public GameObject initScene(int n)
    {
        // sceneOBJ is replaced on each call, so later calls act on the most recently loaded room.
        sceneOBJ = Util.Load("scene/" + n, transform);
        if (GameManager.Cur_scene == n)
        {
            changeScene();
        }
        return sceneOBJ;
    }

    /// <summary>
    /// 把猫放到这个房间的出生点，房间里跑出一只老鼠
    /// </summary>
    public void changeScene()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        if (avatar.OBJ == null)
        {
            // The cat model is loaded only when the avatar has none yet; after that the same
            // object moves between rooms.
            avatar.OBJ = Util.Load("model/cat", sceneOBJ.transform);
        }
        // Re-parenting with worldPositionStays false keeps the cat's local transform; initCatPos
        // then sets its world position to the spawn point.
        avatar.OBJ.transform.SetParent(sceneOBJ.transform, false);
        initCatPos();
        GameManager.GetInstance().PutMouse();
    }

    /// <summary>
    /// 猫回到出生点
    /// </summary>
    public void initCatPos()
    {
        GameObject cat = GameManager.entityManager.Player.OBJ;
        Transform pos = sceneOBJ.transform.Find("出生点");
        cat.transform.position = pos.position;
    }

    /// <summary>
    /// 打开遮住场景的面板时隐藏房间
    /// </summary>
    public void heidScene()
    {
        sceneOBJ.SetActive(false);
    }

    /// <summary>
    /// Reverses heidScene by activating the room again.
    /// </summary>
    public void showHeidScene()
    {
        sceneOBJ.SetActive(true);
    }

    /// <summary>
    /// 开关房间的灯
    /// </summary>
    public void CloseOpenLight(bool b)
    {
        Util.SetActive(sceneOBJ.transform.Find("灯"), b);
    }

    /// <summary>
    /// 显示睡觉特效
    /// </summary>
    public void SetActiveSeleEffect(bool b)
    {
        Util.SetActive(sceneOBJ.transform.Find("睡觉特效"), b);
    }
}
