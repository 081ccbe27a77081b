/*
 * In Awake, copies the five inspector values onto the player Avatar's shit, happy, healthy, eat
 * and sleep, overwriting the current values.
 */
using UnityEngine;

/// <summary>
/// 挂在场景上，当场景被查看到时改变猫的属性
/// </summary>
public class 改变猫到值 : MonoBehaviour {

    public int shit;
    public int happy;
    public int healthy;
    public int eat;
    public int sleep;

    private void Awake()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;

        avatar.shit = shit;
        avatar.happy = happy;
        avatar.healthy = healthy;
        avatar.eat = eat;
        avatar.sleep = sleep;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

}
