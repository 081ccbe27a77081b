/*
 * Adds `exp` to the player Avatar's exp when a timerManager timer of `timer` seconds, started in
 * Start, fires; the player is read when the timer fires.
 */
using UnityEngine;

public class 给猫加经验 : MonoBehaviour {
    public int exp;
    public float timer;
	void Start () {
        timerManager.GetInstance().addTimer(transform,timer,(int timerID, object[] userData) => {
           Avatar avatar = (Avatar)GameManager.entityManager.Player;
            avatar.exp += exp;
        });

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
