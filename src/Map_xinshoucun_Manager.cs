/*
 * Runs the map scene for the player. Once the server reports the space's geometry mapping, it
 * builds the first room. After that it slides rooms in and out horizontally. Rooms are numbered
 * from 1 and stored in sceneList at index number minus 1, and each slot is created lazily as a
 * SceneManager local entity. The avatar and space fields are set only in addSpaceGeometryMapping,
 * so getCurScene and changeScene need that event to have fired first. GameManager.Cur_scene and
 * avatar.Cur_scene both hold the current room and are both updated here.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Map_xinshoucun_Manager : MonoBehaviour  {


	public static Map_xinshoucun_Manager instance;


    Space space;
    Avatar avatar;

    List<SceneManager> sceneList = new List<SceneManager>();

    void Awake()
    {


        // The last instance to run Awake owns the static handle.
        instance = this;


        initEvent();


        // Pre-fills one null slot per room so that room n can be written at index n-1 without
        // growing the list.
        for (int i = 0; i < GameManager.max_scene; i++)
        {


            sceneList.Add(null);

        }

        print(123123123123);

        SceneLoadManager.instance.loadOver();

    }





    public SceneManager getCurScene()
    {


        // Room numbers start at 1, so room 2 is slot 1. This returns null if that room was never
        // built.
        return sceneList[ avatar.Cur_scene- 1];


    }



    void initEvent()
    {

        // Binds the event name addSpaceGeometryMapping to the method of the same name on this
        // object.
        KBEngine.Event.registerOut("addSpaceGeometryMapping", this, "addSpaceGeometryMapping");




    }


    public void initCatToOrige()
    {


        getCurScene().changeScene();


    }



    // 添加地图后初始化一些东西

    public void addSpaceGeometryMapping()
    {


        print("地图加载成功");

        print(GameManager.entityManager.Space.spaceID);

        // Caches the player and space entities that getCurScene and changeScene read later.
        avatar = (Avatar)GameManager.entityManager.Player;

        space = (Space)GameManager.entityManager.Space;


        print("人物名字--" + avatar.PlayerName);

        print("人物等级--" + avatar.level);

        print("人物坐标--" + avatar.Position);

        print("地图名字--" + space.SpaceName);

        print("地图出生点--" + space.spawnPos.ToString());

        GameObject obj = GameManager.entityManager.createLocalEntity("SceneManager", new Dictionary<string, object>());


        // A sleeping avatar always starts in room 4, and its stored room is overwritten to match.
        if (avatar.sleeping)
        {

            GameManager.Cur_scene =4;

            avatar.Cur_scene = 4;
        }   else
        {

            GameManager.Cur_scene = avatar.Cur_scene;

        }



        sceneList[GameManager.Cur_scene - 1] = obj.GetComponent<SceneManager>();

        obj.GetComponent<SceneManager>().initScene(GameManager.Cur_scene);


        SceneLoadManager.instance.destoryOBJ();




    }




    public void CloseOpenLight(bool b)
    {


        getCurScene().CloseOpenLight(b);


    }




    /// <summary>
    /// Slides from the avatar's room to room scene over 0.2 seconds. A dir of 0 picks the side from
    /// room order, 2 brings the new room in from the left, and any other value brings it in from
    /// the right. action runs once the old room is hidden, and asking for the current room does
    /// nothing.
    /// </summary>
    public void changeScene(int scene, int dir = 0,Action action=null)
    {
        if (avatar.Cur_scene == scene) { return; }

        GameManager.GetInstance().destoryMouse();

        GameManager.GetInstance().PlayeAudioEffect("切场景改", false);


        // 控灵兽隐藏掉
        avatar.OBJ.GetComponent<OPContral>().initOp();


        // 关闭球上面的桂子

        uiManager.instance.heidOpenGuizi();



        // 角色隐藏掉

        avatar.OBJ.SetActive(false);




        // 目标场景是否存在












        GameObject tar_sceneOBJ = sceneList[scene - 1]?.sceneOBJ;


        print(avatar.Cur_scene - 1);

        // The current room must already be in sceneList; only the target slot is created on demand
        // below.
        GameObject Cur_sceneOBJ = sceneList[avatar.Cur_scene - 1].sceneOBJ;


        if (tar_sceneOBJ==null)
        {


            GameObject OBJ = GameManager.entityManager.createLocalEntity("SceneManager", new Dictionary<string, object>());

            tar_sceneOBJ = OBJ.GetComponent<SceneManager>().initScene(scene);
          
            sceneList[scene - 1] = OBJ.GetComponent<SceneManager>();

        }

  


        tar_sceneOBJ.SetActive(true);





       // Slide distance is 11.36 times the x scale of the current room's 背景 child, so a scale of 1
       // gives 11.36.
       float  _targetPosX = 11.36f * Cur_sceneOBJ.transform.Find("背景").localScale.x;



        // With distance 11.36, going from room 3 to room 2 places the new room at x 11.36, and
        // both rooms then move by -11.36. The new room ends at 0 and the old one at -11.36. Going
        // to a higher room flips the sign.
        if (dir == 0)
        {
            if (GameManager.Cur_scene > scene)
            {


                tar_sceneOBJ.transform.position = new Vector3(_targetPosX,0,tar_sceneOBJ.transform.position.z);

            }   else
            {

                _targetPosX *= -1;


                tar_sceneOBJ.transform.position = new Vector3(_targetPosX, 0, tar_sceneOBJ.transform.position.z);



            }

        }else
        {

            if (dir == 2)
            {


                _targetPosX *= -1;

            }


            tar_sceneOBJ.transform.position = new Vector3(_targetPosX, 0, tar_sceneOBJ.transform.position.z);


        }



        // Set before the tween, so GameManager already reports the target room while both rooms
        // move; avatar.Cur_scene changes only when the tween ends.
        GameManager.Cur_scene = scene;


        // OnKill fires when the tween ends, so the room switch, the avatar reveal and the arrival
        // events all happen after the slide.
        tar_sceneOBJ.transform.DOMoveX(tar_sceneOBJ.transform.position.x-_targetPosX, 0.2f).OnKill(() =>
        {

            // 先记下当前房间：changeScene 放老鼠时按它找房间
            avatar.Cur_scene = scene;


            sceneList[scene - 1].changeScene();


            avatar.OBJ.SetActive(true);


            // The sleep effect follows the avatar's sleeping flag each time a room is entered.
            if (avatar.sleeping)
            {

                sceneList[scene - 1].SetActiveSeleEffect( true);


            }   else
            {

                sceneList[scene - 1].SetActiveSeleEffect(false);

            }

            GameManager.Cur_scene = scene;







            // Arrival events exist only for rooms 2, 3 and 4; entering any other room fires
            // nothing.
            if (scene == 3)
            {
                // 到达酒吧

                EventConfig.fireOut(MEvent.到娱乐室);


            }
            else if (scene == 4)
            {
                // 到达卧室


                EventConfig.fireOut(MEvent.到卧室);

            }
            else if (scene == 2)

            {


                EventConfig.fireOut(MEvent.到厨房);

            }




        });





        // The old room slides by the same offset and is deactivated when done. The caller's action
        // runs here, not in the target room's callback.
        Cur_sceneOBJ.transform.DOMoveX(Cur_sceneOBJ.transform.position.x-_targetPosX, 0.2f).OnKill(() =>
        {



            Cur_sceneOBJ.SetActive(false);

            action?.Invoke() ;






        });






    }




    public void MoveToOil()
    {


        // Reads room 6 (slot 5) and turns its 球 child to 21 degrees about Z, so room 6 must
        // already be built.
        GameObject qiu = sceneList[5]?.sceneOBJ;

        qiu.transform.Find("球").localRotation =  Quaternion.Euler(0,0,21);


    }



    // Update is called once per frame
    void Update () {
		
	


	}


}
