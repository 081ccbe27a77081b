using UnityEngine;

public class toStartScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loads the login scene.
        Application.LoadLevelAsync("login");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
