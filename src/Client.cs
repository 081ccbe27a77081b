/*
 * Turns encrypted JSON text into typed records and back, and filters item records by a named
 * field. GetData first passes the text through GameManager.Decrypt, then picks the JsonUtility
 * target type from a type-name string. SetData runs the same path in reverse: it serialises to
 * JSON, then applies GameManager.Encrypt. The itemDataList indexer searches the item list
 * inherited from DataList<itemData>, comparing each item's chosen field as text with a given
 * string.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonData
{
    /// <summary>
    /// The type string must match one of the case labels exactly, case included. The result comes
    /// back as object, so the caller casts it to the type it asked for. Decryption runs before the
    /// switch, so it happens even when the type name is unknown.
    /// </summary>
    public static object GetData (string data, string type) {
        data = GameManager.Decrypt(data);
        switch (type)
        {
            case "ACCOUNT_DICT":
                return JsonUtility.FromJson<ACCOUNT_DICT> (data);
            case "SPACE_DATA_DICT":
                return JsonUtility.FromJson<SPACE_DATA_DICT> (data);
            case "CUR_SHOW_DEC_DICT":
                return JsonUtility.FromJson<CUR_SHOW_DEC_DICT> (data);
            case "CLOTHES_DICT":
                return JsonUtility.FromJson<CLOTHES_DICT> (data);
            case "SCENEDATA_DICT":
                return JsonUtility.FromJson<SCENEDATA_DICT> (data);
            case "ITEM_DICT":
                return JsonUtility.FromJson<ITEM_DICT> (data);
            case "MJ_LIST":
                return JsonUtility.FromJson<MJ_LIST> (data);
            case "USER_LIST":
                return JsonUtility.FromJson<USER_LIST> (data);
            case "ITEM_LIST":
                return JsonUtility.FromJson<ITEM_LIST> (data);
            case "ACCOUNT_LIST":
                return JsonUtility.FromJson<ACCOUNT_LIST> (data);
            case "INVENTORY_LIST":
                return JsonUtility.FromJson<INVENTORY_LIST> (data);
            case "SPACE_DATA_LIST":
                return JsonUtility.FromJson<SPACE_DATA_LIST> (data);
            case "CUR_SHOW_LIST":
                return JsonUtility.FromJson<CUR_SHOW_LIST> (data);
            case "CLOTHES_LIST":
                return JsonUtility.FromJson<CLOTHES_LIST> (data);
            case "SCENEDATA_LIST":
                return JsonUtility.FromJson<SCENEDATA_LIST> (data);
        }   
        // Reached only for a type name with no case, so the caller gets null rather than an
        // exception.
        return null;
    }

    /// <summary>
    /// Inverse of GetData: serialise with JsonUtility.ToJson, then encrypt the JSON text. No type
    /// tag is stored, so the reader must know which name to pass back to GetData.
    /// </summary>
    public static object SetData (object data) {
        return GameManager.Encrypt(JsonUtility.ToJson (data));
    }
}

public class itemDataList : DataList<itemData>
{
    /// <summary>
    /// Looks up items by field name and text value; for example, this["GoldPrice", "100"] returns
    /// every item whose GoldPrice is 100. Each case compares the field's ToString() with value, so
    /// enum fields match on the member name rather than the number. An unknown field name gives
    /// null, while a known name with no matching item gives an empty list from FindAll.
    /// </summary>
    public List<itemData> this[string type, string value]
    {
        get
        {
            switch(type)
            {
                case "itemID":
                    return items.FindAll(x => x.itemID.ToString() == value);
                case "itemName":
                    return items.FindAll(x => x.itemName.ToString() == value);
                case "itemName_DYY":
                    return items.FindAll(x => x.itemName_DYY.ToString() == value);
                case "iconID":
                    return items.FindAll(x => x.iconID.ToString() == value);
                case "modelID":
                    return items.FindAll(x => x.modelID.ToString() == value);
                case "itemType":
                    return items.FindAll(x => x.itemType.ToString() == value);
                case "effectProperity1":
                    return items.FindAll(x => x.effectProperity1.ToString() == value);
                case "effectProperityValue1":
                    return items.FindAll(x => x.effectProperityValue1.ToString() == value);
                case "effectProperity2":
                    return items.FindAll(x => x.effectProperity2.ToString() == value);
                case "effectProperityValue2":
                    return items.FindAll(x => x.effectProperityValue2.ToString() == value);
                case "effectProperity3":
                    return items.FindAll(x => x.effectProperity3.ToString() == value);
                case "effectProperityValue3":
                    return items.FindAll(x => x.effectProperityValue3.ToString() == value);
                case "effectProperity4":
                    return items.FindAll(x => x.effectProperity4.ToString() == value);
                case "effectProperityValue4":
                    return items.FindAll(x => x.effectProperityValue4.ToString() == value);
                case "useLevelLimitLow":
                    return items.FindAll(x => x.useLevelLimitLow.ToString() == value);
                case "unLockPayGem":
                    return items.FindAll(x => x.unLockPayGem.ToString() == value);
                case "GoldPrice":
                    return items.FindAll(x => x.GoldPrice.ToString() == value);
                case "GemPrice":
                    return items.FindAll(x => x.GemPrice.ToString() == value);
                case "equipPos":
                    return items.FindAll(x => x.equipPos.ToString() == value);
                case "PileAmount":
                    return items.FindAll(x => x.PileAmount.ToString() == value);
                case "itemCount":
                    return items.FindAll(x => x.itemCount.ToString() == value);
            }
            return null;
        }
    }
}
