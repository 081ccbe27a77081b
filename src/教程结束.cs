using UnityEngine;

public class 教程结束 : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Switches the UI to the normal mode and records that the tutorial is finished.
        uiManager.instance.OldPlayerInit();
        GameManager.GetInstance().isNewPlayerTip = false;
        PlayerPrefs.SetInt("passNewPlayer",1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
