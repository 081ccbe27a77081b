using UnityEngine;

/// <summary>
/// 新手场景第10步
/// 去厨房
/// </summary>
public class 去厨房 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Switches to scene 2 as soon as this object starts.
        Map_xinshoucun_Manager.instance.changeScene(2, 0, null);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
