/*
 * Hands change to a timer with a 0.1 s interval; each call hides every image and shows one picked
 * at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class tvMusicImage : MonoBehaviour {

    public List<Transform> allImage;
    // Use this for initialization
    void Start () {
        timerManager.GetInstance().addTimer(transform, 0, 0.1f, change);
    }
    void heidAll() {
        foreach (var item in allImage) {
            Util.SetActive(item, false);
        }
    }
    void change(int timerID, object[] args) {
        heidAll();
        // Integer Random.Range excludes the maximum, so the index fits a non-empty list; the same
        // image can come up twice in a row.
        int index = Random.Range(0, allImage.Count);
        Util.SetActive(allImage[index], true);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
