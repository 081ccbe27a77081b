using UnityEngine;

public class 让猫变脏 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;

        // Sets a fixed set of needs for this tutorial step: health 10, everything else high.
        avatar.shit = catProperity.maxValue;
        avatar.happy = 80;
        avatar.healthy = 10;
        avatar.eat = 80;
        avatar.sleep = 80;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
