/*
 * Holds one item's configuration fields and fills each one from a string through its own Set_
 * method. It can log all fields and convert to and from the smaller ITEM record. The numeric
 * setters share one rule: an empty string or "0" gives 0, and any other text goes through
 * int.Parse, with enum fields cast from that number. Only itemID and itemCount carry over through
 * SaveOrSetData.
 */
using UnityEngine;


public class itemData
{
    public int                  itemID;
    public string               itemName;
    public int                  itemName_DYY;
    public string               iconID;
    public string               modelID;
    public E_itemType           itemType;
    public E_effectProperity1   effectProperity1;
    public int                  effectProperityValue1;
    public E_effectProperity2   effectProperity2;
    public int                  effectProperityValue2;
    public E_effectProperity3   effectProperity3;
    public int                  effectProperityValue3;
    public E_effectProperity4   effectProperity4;
    public int                  effectProperityValue4;
    public int                  useLevelLimitLow;
    public int                  unLockPayGem;
    public int                  GoldPrice;
    public int                  GemPrice;
    public E_equipPos           equipPos;
    public int                  PileAmount;
    public int                  itemCount;

    public void Set_itemID (string data){
        // Examples: "" and "0" both give 0, and "42" gives 42. Text such as "abc", or a number
        // beyond int range, makes int.Parse throw. Null is not equal to string.Empty, so it also
        // reaches int.Parse, which throws.
        itemID = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_itemName (string data){
        // Text fields are stored as given, including empty or null, with no conversion.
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

    public void Set_itemType (string data){
        // The cast does not check range, so a number with no matching E_itemType member is kept as
        // an unnamed enum value. The itemDataList lookup then sees it as digits rather than a
        // name.
        itemType = (E_itemType)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_effectProperity1 (string data){
        // Same rule as Set_itemType, for the first effect slot; its amount is set separately by
        // Set_effectProperityValue1.
        effectProperity1 = (E_effectProperity1)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_effectProperityValue1 (string data){
        effectProperityValue1 = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_effectProperity2 (string data){
        effectProperity2 = (E_effectProperity2)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_effectProperityValue2 (string data){
        effectProperityValue2 = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_effectProperity3 (string data){
        effectProperity3 = (E_effectProperity3)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_effectProperityValue3 (string data){
        effectProperityValue3 = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_effectProperity4 (string data){
        effectProperity4 = (E_effectProperity4)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_effectProperityValue4 (string data){
        effectProperityValue4 = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_useLevelLimitLow (string data){
        useLevelLimitLow = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_unLockPayGem (string data){
        unLockPayGem = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_GoldPrice (string data){
        GoldPrice = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_GemPrice (string data){
        GemPrice = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void Set_equipPos (string data){
        equipPos = (E_equipPos)(data == string.Empty || data == "0" ? 0 : int.Parse(data));
    }

    public void Set_PileAmount (string data){
        PileAmount = data == string.Empty || data == "0" ? 0 : int.Parse(data);
    }

    public void  Set_itemCount  (string data){
        itemCount = data == string.Empty || data == "0" ? 0 : int.Parse(data);    
    }

    /// <summary>
    /// Writes every field to the Unity log, one entry per field, in declaration order.
    /// </summary>
    public void print() {
        MonoBehaviour.print(itemID);
        MonoBehaviour.print(itemName);
        MonoBehaviour.print(itemName_DYY);
        MonoBehaviour.print(iconID);
        MonoBehaviour.print(modelID);
        MonoBehaviour.print(itemType);
        MonoBehaviour.print(effectProperity1);
        MonoBehaviour.print(effectProperityValue1);
        MonoBehaviour.print(effectProperity2);
        MonoBehaviour.print(effectProperityValue2);
        MonoBehaviour.print(effectProperity3);
        MonoBehaviour.print(effectProperityValue3);
        MonoBehaviour.print(effectProperity4);
        MonoBehaviour.print(effectProperityValue4);
        MonoBehaviour.print(useLevelLimitLow);
        MonoBehaviour.print(unLockPayGem);
        MonoBehaviour.print(GoldPrice);
        MonoBehaviour.print(GemPrice);
        MonoBehaviour.print(equipPos);
        MonoBehaviour.print(PileAmount);
        MonoBehaviour.print(itemCount);
    }

    /// <summary>
    /// Converts only itemID and itemCount. Reading builds a new ITEM each time, and assigning
    /// copies those two values back while leaving every other field unchanged.
    /// </summary>
    public ITEM SaveOrSetData {
        get {
            return new ITEM {itemID = itemID, itemCount = itemCount};
        }
        set {
            itemID = value.itemID;
            itemCount = value.itemCount;
        }
    }
}
