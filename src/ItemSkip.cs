/*
 * Button handler that forwards its configured skipName to the Sample3 singleton.
 */
using UnityEngine;
using OneP.Samples;

public class ItemSkip : MonoBehaviour {

    public string skipName;

    public void OnClickSkipItem()
    {
	    SingletonMono<Sample3>.Instance.OnClickSkipItem(skipName);
    }
}
