/*
 * Sets GameManager.canMoveCat to false as soon as it awakes.
 */
using UnityEngine;

public class 限制猫移动 : MonoBehaviour {

    private void Awake()
    {
        GameManager.GetInstance().canMoveCat = false;
    }

    //禁止猫移动，直接搞到场景里，不用动它，能禁止猫移动
    void Update () {
		
	}
}
