/// <summary>
/// 装饰品表的一行，Set_ 方法由 Data/decorateData 的 PROPERITY 行按名字反射调用
/// </summary>
public class decorateitemData
{
    /// <summary>
    /// Row id; the list indexer matches it as text.
    /// </summary>
    public int      itemID;
    public string   itemName;
    public int      itemName_DYY;
    /// <summary>
    /// Image name loaded under "item/" by the unlock dialog.
    /// </summary>
    public string   iconID;
    public string   modelID;
    /// <summary>
    /// Lowest level this row is meant for; 0 when the cell is empty.
    /// </summary>
    public int      useLevelLimitLow;
    public int      GoldPrice;
    public int      GemPrice;

    public void Set_itemID (string data){
        // An empty cell or "0" gives 0. Any other text goes to int.Parse, which throws
        // FormatException if it is not a whole number, for example "12a". The other int setters
        // follow the same rule.
        itemID = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_itemName (string data){
        // Stored as given, including an empty string.
        itemName = data;
    }

    public void Set_itemName_DYY (string data){
        itemName_DYY = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_iconID (string data){
        iconID = data;
    }

    public void Set_modelID (string data){
        modelID = data;
    }

    public void Set_useLevelLimitLow (string data){
        useLevelLimitLow = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_GoldPrice (string data){
        GoldPrice = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_GemPrice (string data){
        GemPrice = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }
}
