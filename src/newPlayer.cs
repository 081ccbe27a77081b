using UnityEngine;

public class newPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Marks this device as having started the game before.
        PlayerPrefs.SetInt("isOldPlayer",1);
        GameManager.GetInstance().isNewPlayerTip = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
