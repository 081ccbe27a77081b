using UnityEngine;

public class 让猫想拉屎 : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;

        // Sets shit to 10 and keeps the other needs high for this tutorial step.
        avatar.shit = 10;
        avatar.happy = 80;
        avatar.healthy = 80;
        avatar.eat = 80;
        avatar.sleep = 80;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
