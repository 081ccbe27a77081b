// Entities: the start from the login button to the cat in its room, saving and loading the avatar,
// the rooms, levelling up; then the rules under them (definition limits, value-change events, restarts).
using System.Collections.Generic;
using SQLiter;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Every test calls World.Reset and then World.StartGame, so it starts from a fresh world and a
/// fresh avatar. A test that calls World.Restart must call StartGame again and use the Avatar it
/// returns.
/// </summary>
public class EntitiesTests
{
    // Listens to one KBEngine event and keeps what it carried.
    public class Listener
    {
        /// <summary>
        /// The on method adds null and onValue adds the old value, so the list length is the number
        /// of events and each value-event entry is the value before the change. The tests pass
        /// these method names to registerOut as strings, so the names must match.
        /// </summary>
        public List<object> got = new List<object>();
        public void on() { got.Add(null); }
        public void onValue(int old) { got.Add(old); }
    }

    /// <summary>
    /// Reads one column of the avatar's row in the entity_Avatar table, keyed by its databaseID.
    /// The value comes back as a string, so callers compare it with "2" or "30".
    /// </summary>
    static string saved(Avatar a, string column)
    {
        return GetInstance<SQLTableManager>.Instance().GetValue("entity_Avatar", a.databaseID.ToString(), column);
    }

    static void passTutorial()
    {
        // With passNewPlayer set to 1, a restart keeps the saved tables. The Restart test shows
        // that without it the save is wiped.
        PlayerPrefs.SetInt("passNewPlayer", 1);
        // PlayerPrefs.Save writes the flag out so that it is still there after World.Restart.
        PlayerPrefs.Save();
    }

    [Fact]
    public void NewPlayer_ReachesRoom1WithTheCatAndDefaultStats()
    {
        World.Reset();
        Avatar a = World.StartGame();

        Assert.Equal(new[] { 100, 100, 100, 100, 100 }, new[] { a.eat, a.healthy, a.sleep, a.happy, a.shit });
        Assert.Equal(new[] { 1, 0, 100, 10, 1 }, new[] { a.level, a.exp, a.coin, a.oil, a.Cur_scene });
        Assert.Equal(0, a.localInventory.Count);
        Space space = (Space)GameManager.entityManager.Space;
        Assert.Equal("新手村", space.SpaceName);
        SceneManager room = Map_xinshoucun_Manager.instance.getCurScene();
        Assert.True(room.sceneOBJ.activeInHierarchy);
        Assert.Same(room.sceneOBJ.transform, a.OBJ.transform.parent);
        // Unity's Vector3 == allows for small float differences, so it is used here in place of an
        // exact Assert.Equal.
        Assert.True(a.OBJ.transform.position == room.sceneOBJ.transform.Find("出生点").position);
        Assert.NotNull(a.OBJ.GetComponent<AI>());
        Assert.NotNull(a.OBJ.GetComponent<OPContral>());
        Assert.True(SceneLoadManager.instance == null);   // the loading bar is gone
    }

    [Fact]
    public void ReturningPlayer_GetsBackWhatWriteToDBSaved()
    {
        World.Reset();
        Avatar a = World.StartGame();
        passTutorial();
        a.eat = 55; a.happy = 44; a.coin = 321; a.oil = 7; a.exp = 60;
        // The two grants of 10002 (3 and then 2) are expected to stack into one entry of 5.
        a.GetItenByID(10002, 3);
        a.GetItenByID(20001, 1);
        a.GetItenByID(10002, 2);
        a.writeToDB();
        // The room changes after writeToDB, yet room 3 is expected back after the restart. The
        // room change must therefore reach the save by itself, as the kitchen test also checks.
        Map_xinshoucun_Manager.instance.changeScene(3);
        Engine.Wait(0.5f);

        World.Restart();
        a = World.StartGame();

        Assert.Equal(new[] { 55, 44, 321, 7, 60, 3 }, new[] { a.eat, a.happy, a.coin, a.oil, a.exp, a.Cur_scene });
        Assert.Equal(5, a.localInventory["itemID", "10002"][0].itemCount);
        Assert.Equal("猫粮", a.localInventory["itemID", "10002"][0].itemName);
        // Of the two item IDs granted, exactly one entry is expected under type 药水.
        Assert.Single(a.localInventory["itemType", E_itemType.药水.ToString()]);
        Assert.Same(Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform, a.OBJ.transform.parent);
    }

    [Fact]
    public void ChangingRoom_SlidesToTheKitchen_FiresItsEvent_AndSavesTheRoom()
    {
        World.Reset();
        Avatar a = World.StartGame();
        SceneManager living = Map_xinshoucun_Manager.instance.getCurScene();
        Listener kitchen = new Listener();
        // Adding an enum to a string appends the enum's name, so the event key is the prefix
        // followed by the member name.
        KBEngine.Event.registerOut("EventConfig_" + MEvent.到厨房, kitchen, "on");

        Engine.Apply(null, "add step 去厨房");              // the tutorial's "go to the kitchen" step
        // Half a second gives the room slide time to finish before the positions are read.
        Engine.Wait(0.5f);

        SceneManager room = Map_xinshoucun_Manager.instance.getCurScene();
        Assert.Equal(2, a.Cur_scene);
        Assert.Equal(2, GameManager.Cur_scene);
        Assert.True(room.sceneOBJ.activeInHierarchy);
        Assert.False(living.sceneOBJ.activeSelf);
        // Once the slide is done, the kitchen's scene object is expected at x = 0 to three
        // decimals.
        Assert.Equal(0f, room.sceneOBJ.transform.position.x, 3);
        Assert.Same(room.sceneOBJ.transform, a.OBJ.transform.parent);
        Assert.True(a.OBJ.activeSelf);
        // Single checks that the kitchen event fired exactly once.
        Assert.Single(kitchen.got);
        Assert.Equal("2", saved(a, "Cur_scene"));
    }

    [Fact]
    public void Room6_BallTurnsForOil_AndGoHomeLeadsToTheBedroom()
    {
        World.Reset();
        Avatar a = World.StartGame();
        Map_xinshoucun_Manager.instance.changeScene(6);
        Engine.Wait(0.5f);
        // The test expects the ball to settle at z = 21° here, the same angle the rocket test
        // expects after arriving in room 6.
        Map_xinshoucun_Manager.instance.MoveToOil();
        GameObject room6 = Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ;
        Assert.Equal(21f, room6.transform.Find("球").localEulerAngles.z, 2);

        Engine.Tap(Engine.Find("回家"));
        // Three seconds gives the 回家 tap time to carry the cat through to room 4.
        Engine.Wait(3f);
        Assert.Equal(4, a.Cur_scene);
        Assert.Same(Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform, a.OBJ.transform.parent);
    }

    [Fact]
    public void LevelUp_KeepsTheRestOfTheExp_GivesTheLevelRewards_AndSaves()
    {
        World.Reset();
        Avatar a = World.StartGame();
        Assert.Equal(100, a.getCru_Level_MaxExpValue());

        // With 100 needed at level 1, 130 exp gives level 2 with 130 − 100 = 30 left over.
        GameManager.GetInstance().AddPlayerExp(130);
        Engine.Step(2);

        Assert.Equal(2, a.level);
        Assert.Equal(30, a.exp);
        Assert.Equal(200, a.getCru_Level_MaxExpValue());
        Assert.Equal(2, a.localInventory["itemID", "10002"][0].itemCount);   // level 2: 猫粮 ×2, 牛奶 ×1
        Assert.Equal(1, a.localInventory["itemID", "10003"][0].itemCount);
        Assert.NotNull(uiManager.instance.GetComponentInChildren<levelUpShowPanel>());
        Assert.NotNull(uiManager.instance.GetComponentInChildren<GetNewItemPanel>());   // the decoration
        Assert.Equal("2", saved(a, "level"));
        Assert.Equal("30", saved(a, "exp"));

        a.exp += 470;                                          // 500 = 200 (to level 3) + 300 (to level 4)
        // No Step runs between raising exp and these checks, so levelling up through the exp
        // setter happens at once. Reaching level 4 with 0 left means level 3 needs 300.
        Assert.Equal(4, a.level);
        Assert.Equal(0, a.exp);
        Assert.Equal(3, a.localInventory["itemID", "10001"][0].itemCount);   // level 3: 小鱼干 ×3
        // The 2 from the level-2 reward plus 2 from the level-4 reward gives 4.
        Assert.Equal(4, a.localInventory["itemID", "10002"][0].itemCount);   // level 4: 猫粮 +2
    }

    [Fact]
    public void Mouse_RunsAcrossTheRoomOnTheFloor_ATapTurnsItForExpOnce_ARoomChangeBringsANewOne()
    {
        World.Reset();
        Avatar a = World.StartGame();
        MouseCotl mouse = Object.FindObjectOfType<MouseCotl>();   // the cat's arrival in room 1 put it
        Assert.Null(mouse.transform.parent);
        float x = mouse.transform.position.x;
        Assert.InRange(Mathf.Abs(x), 4f, 7f);                      // from one edge at x = ±7
        Engine.Wait(1f);
        float x1 = mouse.transform.position.x;
        // After a second, |x| has fallen by more than 1, which means the mouse is heading toward
        // the middle of the room.
        Assert.True(Mathf.Abs(x1) < Mathf.Abs(x) - 1f);             // running into the room
        Assert.Equal(0f, mouse.transform.position.y, 1);           // on the floor

        Engine.Tap(mouse.gameObject);
        Engine.Wait(0.5f);
        // A larger |x| than before the tap means the mouse is heading back toward an edge.
        Assert.True(Mathf.Abs(mouse.transform.position.x) > Mathf.Abs(x1));   // turned back
        Engine.Tap(mouse.gameObject);
        // Exp is read after both taps, and the expected total from the two taps is 2.
        Assert.Equal(2, a.exp);

        Map_xinshoucun_Manager.instance.changeScene(2);
        Engine.Wait(1f);
        // Unity's == reports a destroyed object as null, which is how removal is checked here and
        // below.
        Assert.True(mouse == null);                                // gone with the room it ran in
        MouseCotl next = Object.FindObjectOfType<MouseCotl>();
        // Rooms sit at different x positions, so the new mouse's distance is measured from the
        // current room's x.
        float roomX = Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform.position.x;
        Assert.Equal(0f, next.transform.position.y, 1);
        Assert.InRange(Mathf.Abs(next.transform.position.x - roomX), 4f, 7f);

        Engine.Wait(10f);                                          // off the far end of the floor, and removed
        Assert.True(next == null);
    }

    [Fact]
    public void Values_StayWithinTheirDefinition_AndChangesFireTheOldValue()
    {
        World.Reset();
        Avatar a = World.StartGame();
        Listener eat = new Listener();
        KBEngine.Event.registerOut("Avatar_valueChange_eat", eat, "onValue");

        a.eat = 150;                       // MaxValue 100: no change, no event
        a.eat = -20;                       // MinValue 0
        a.eat = 0;                         // same value: no event
        a.coin = -5;
        a.Cur_scene = 9;
        a.happy += 30;
        // Two frames give any queued value-change events time to reach the listener.
        Engine.Step(2);

        Assert.Equal(0, a.eat);
        Assert.Equal(0, a.coin);
        // A Cur_scene of 9 is held to 6, which these checks treat as the highest room.
        Assert.Equal(6, a.Cur_scene);
        Assert.Equal(100, a.happy);
        // Only one event is expected. The 150 is out of range and changes nothing; the −20 is held
        // to 0 and reports the old 100; the later 0 repeats the current value and fires nothing.
        Assert.Equal(new List<object> { 100 }, eat.got);
    }

    [Fact]
    public void Restart_NewPlayerStartsAfresh_TutorialEndKeepsTheSave_SleepingCatWakesInTheBedroom()
    {
        World.Reset();
        Avatar a = World.StartGame();
        a.coin = 5;
        a.writeToDB();
        World.Restart();                   // tutorial not finished: the tables are wiped
        a = World.StartGame();
        // The saved 5 is gone, and the default of 100 coins is back.
        Assert.Equal(100, a.coin);

        passTutorial();
        a.coin = 6;
        a.sleeping = true;
        a.writeToDB();
        World.Restart();
        a = World.StartGame();
        Assert.Equal(6, a.coin);
        Assert.True(a.sleeping);
        // The cat was saved while sleeping, so it is expected to start in room 4. Both the
        // avatar's room and GameManager's room must agree on this.
        Assert.Equal(4, a.Cur_scene);
        Assert.Equal(4, GameManager.Cur_scene);
        Assert.Same(Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform, a.OBJ.transform.parent);
    }
}
