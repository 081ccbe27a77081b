/*
 * Toilet lid holder that exposes itself through the static instance set in Start, so other scripts
 * can show or hide the shouqi object. click opens the lid with a sound when it is closed, and
 * closes it only while PlayerRoot has no children.
 */
using UnityEngine;

public class openMaTong : MonoBehaviour {
    public static openMaTong instance;
    public Transform matonggaizi_open;
    public Transform matonggaizi_close;
    public Transform PlayerRoot;
    public GameObject shouqi;
    // Use this for initialization
    void Start () {
        instance = this;
    }
    public void showChouQi() {
        shouqi.gameObject.SetActive(true);
    }
    public void closeChouQi() {
        shouqi.gameObject.SetActive(false);
    }
    void click(Transform tr) {
        if (matonggaizi_open.gameObject.activeSelf == false) {
            GameManager.GetInstance().PlayeAudioEffect("马桶盖打开", false);
            matonggaizi_open.gameObject.SetActive(true);
            matonggaizi_close.gameObject.SetActive(false);
        } else {
            // The lid stays open while anything is parented under PlayerRoot.
            if (PlayerRoot.childCount == 0) {
                matonggaizi_open.gameObject.SetActive(false);
                matonggaizi_close.gameObject.SetActive(true);
            }
        }
    }
    void Update () {
	
	}
}
