using UnityEngine;

public class 让猫变饥饿 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;

        avatar.shit = catProperity.maxValue;
        avatar.happy = 80;
        avatar.healthy = 80;
        // Sets eat to 39 and keeps the other needs high, so the cat shows as hungry.
        avatar.eat = 39;
        avatar.sleep = 80;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
