/*
 * Sets GameManager.canMoveCat to true as soon as it awakes.
 */
using UnityEngine;

public class 解除限制移动 : MonoBehaviour {
    private void Awake()
    {
        GameManager.GetInstance().canMoveCat = true;
    }
    void Update () {
		
	}
}
