/*
 * Shows localized text in the attached Text component: on Start it caches the component,
 * subscribes to the "LanguageChange" event and fills the text once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextShow : MonoBehaviour {

    public int textID;
    

    Text text;

    void Start () {
        text = transform.GetComponent<Text>();
        KBEngine.Event.registerOut("LanguageChange",this, "LanguageChange");
        LanguageChange();
    }
	
    public void LanguageChange()
    {
        text.text = otherInfo.getInfo(textID);
    }
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }
}
