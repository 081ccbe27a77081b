/*
 * Records an object's base scale so that the button tweens scale relative to it.
 */
using UnityEngine;

public class btnInfo : MonoBehaviour {
	public Vector3 btnScal = Vector3.zero;
	// Use this for initialization
	void Awake () {
		GetScal ();
	}
	
	public Vector3 GetScal(){
		// A zero vector means no scale has been recorded yet.
		if (btnScal == Vector3.zero) {
			btnScal = transform.localScale;		
		}
		return btnScal;
	}
}
