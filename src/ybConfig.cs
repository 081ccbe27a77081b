/*
 * Holds the orderID and productId fields that JsonUtility parses from payment JSON.
 */
using UnityEngine;

public class ybConfig 
{

    public int orderID;
    public string productId;

    public static ybConfig CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<ybConfig>(jsonString);
    }


}
