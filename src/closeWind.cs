using UnityEngine;

/// <summary>
/// Toggles its first child, which starts hidden, and restarts the main music on every tap.
/// </summary>
public class closeWind : MonoBehaviour {
    Transform child;
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform, click,"onClick");
        child = transform.GetChild(0);
        child.gameObject.SetActive(false);
    }
    void click(Transform tr) {
        audioManager.GetInstance().PlayMainMuisc();
        child.gameObject.SetActive(!child.gameObject.activeSelf);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
