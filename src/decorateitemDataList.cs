using System.Collections.Generic;

/// <summary>
/// 装饰品列表，可按字段名筛选，比如 list["itemID", "30001"]
/// </summary>
public class decorateitemDataList : DataList<decorateitemData>
{
    public List<decorateitemData> this[string type, string value]
    {
        get
        {
            switch(type)
            {
                case "itemID":
                    return listScores.FindAll(x => x.itemID.ToString() == value);
                case "iconID":
                    return listScores.FindAll(x => x.iconID == value);
                case "useLevelLimitLow":
                    return listScores.FindAll(x => x.useLevelLimitLow.ToString() == value);
            }
            return null;
        }
    }
}
