/*
 * Copies flag into GameManager.canMoveTable in Awake; eatPanel's click handler checks that value.
 */
using UnityEngine;

public class 限制吃饭桌子移动 : MonoBehaviour {

    public bool flag;

    private void Awake()
    {
        GameManager.GetInstance().canMoveTable = flag;
    }

    void Update () {
		
	}
}
