/*
 * Adds levelling and the inventory to AvatarBase's stored properties. Each change of exp reaches
 * onExpChanged, which levels up once exp reaches level × 100, grants that level's rewards, carries
 * over the rest and saves. The inventory lives in localInventory as copied item-table rows.
 * initInventory fills it from the saved inventory through GetItenByID, and writeToDB turns it back
 * into an ITEM_LIST before save_all. A change of Cur_scene saves that one column at once.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 猫的实体：需求值、经验等级、金币、所在场景和背包。OBJ 是场景里的猫
/// </summary>
public class Avatar : AvatarBase
{
    // 背包：从 Data/itemData 复制出来的道具行，数量 itemCount 由背包自己记
    public itemDataList localInventory = new itemDataList();

    /// <summary>
    /// 当前等级升级需要的经验 (每级多100)
    /// </summary>
    public int getCru_Level_MaxExpValue()
    {
        return level * 100;
    }

    /// <summary>
    /// 经验满了就升级，多出的经验留给下一级
    /// </summary>
    protected override void onExpChanged(int oldValue)
    {
        // Worked example: at level 1, exp set to 350 meets the 100 needed, so level becomes 2 and
        // exp 250. That assignment re-enters here, meets the 200 needed, and gives level 3 and exp
        // 50, then stops because 50 < 300. Each pass saves, so a large gain saves more than once.
        int maxExp = getCru_Level_MaxExpValue();
        if (exp < maxExp)
        {
            return;
        }
        level += 1;
        GameManager.GetInstance().showlevelUpShowPanel(level);
        // Rewards are added before saving, so they are stored together with the new level.
        getLevelReward(level);
        exp -= maxExp;
        writeToDB();
    }

    /// <summary>
    /// 领取等级奖励：两种食物进背包，装饰显示获得面板
    /// </summary>
    void getLevelReward(int lv)
    {
        ArrayList info = readLevelData.getInfo(lv);
        // A level without a row in the level data gives no reward.
        if (info == null)
        {
            return;
        }
        // 食物 "id|数量"
        for (int i = 0; i < 2; i++)
        {
            if ((string)info[i] == "null") { continue; }
            string[] food = ((string)info[i]).Split('|');
            GetItenByID(int.Parse(food[0]), int.Parse(food[1]));
        }
        // 装饰 "id|图标id"
        if ((string)info[2] != "null")
        {
            // Only the icon id part is shown; the decoration is not put in the inventory.
            GameManager.GetInstance().ShowNewGet(((string)info[2]).Split('|')[1], (int)E_itemType.无);
        }
    }

    /// <summary>
    /// 场景改变后马上存档
    /// </summary>
    protected override void onCur_sceneChanged(int oldValue)
    {
        GetInstance<SQLTableManager>.Instance().upDataInfo("entity_Avatar", "Cur_scene", "'" + GameManager.Encrypt(Cur_scene.ToString()) + "'", "id", "'" + databaseID + "'");
    }

    /// <summary>
    /// 得到道具：背包里有就加数量，没有就从道具表复制一行放进背包
    /// </summary>
    public void GetItenByID(int itemID, int count)
    {
        // Only the first matching row is increased; a new row is made only when none has this id.
        List<itemData> have = localInventory["itemID", itemID.ToString()];
        if (have.Count > 0)
        {
            have[0].itemCount += count;
            return;
        }
        // The item table is made ready first. The copied row keeps inventory counts off the shared
        // table row, and the id must exist in the table.
        readItemData.createData();
        itemData item = (itemData)Util.CopyOjbect(readItemData.itemDataList["itemID", itemID.ToString()][0]);
        item.SaveOrSetData = new ITEM { itemID = itemID, itemCount = count };
        localInventory.Add(item);
    }

    /// <summary>
    /// 读出存档的背包 (ITEM_LIST)
    /// </summary>
    public void initInventory()
    {
        // Starts from an empty inventory, so calling again does not add the saved counts twice.
        localInventory = new itemDataList();
        if (inventory == null || inventory.values == null)
        {
            return;
        }
        foreach (ITEM it in inventory.values)
        {
            GetItenByID(it.itemID, it.itemCount);
        }
    }

    /// <summary>
    /// 存档：背包转成 ITEM_LIST，再写回所有存档属性
    /// </summary>
    public void writeToDB()
    {
        ITEM_LIST list = new ITEM_LIST { values = new List<ITEM>() };
        for (int i = 0; i < localInventory.Count; i++)
        {
            list.values.Add(localInventory[i].SaveOrSetData);
        }
        // A new list object is made each time, so the inventory setter always sees a change and
        // raises its event.
        inventory = list;
        save_all();
    }
}
