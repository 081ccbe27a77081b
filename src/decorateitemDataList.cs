/*
 * Adds a two-key indexer to the decoration list. It filters items by one of three field names and
 * returns the matching rows.
 */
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
                    // Numbers are compared as text, so the value "030001" does not match itemID
                    // 30001.
                    return items.FindAll(x => x.itemID.ToString() == value);
                case "iconID":
                    return items.FindAll(x => x.iconID == value);
                case "useLevelLimitLow":
                    return items.FindAll(x => x.useLevelLimitLow.ToString() == value);
            }
            // A field name other than the three cases gives null, not an empty list, so callers
            // must check for null.
            return null;
        }
    }
}
