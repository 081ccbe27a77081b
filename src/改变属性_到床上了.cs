using UnityEngine;

public class 改变属性_到床上了 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Read and cleared by the sleep tutorial check.
        GameManager.GetInstance().showSleepingTip = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
