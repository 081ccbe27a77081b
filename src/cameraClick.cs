/*
 * Clicking shows the child for 0.4 s and reports a camera event. When the timer fires, the child
 * is hidden, the next photo in the list is shown, and the player gains one experience.
 */
using System.Collections.Generic;
using UnityEngine;


public class cameraClick : MonoBehaviour
{

    Transform child;
    public List<GameObject> photos;
    int showIndex;
    void Start()
    {
        child = transform.GetChild(0);
        ColiderEvent.AddOnEvent(transform, Click, "onClick");
        // photos needs at least one entry, since show indexes it at showIndex 0.
        show();
    }
    void show()
    {
        foreach (var item in photos)
        {
            Util.SetActive(item, false);
        }
        Util.SetActive(photos[showIndex], true);
    }
    void Click(Transform tr)
    {
        // The active child doubles as a busy flag, so clicks during the 0.4 s are ignored.
        if (!child.gameObject.activeSelf)
        {
            child.gameObject.SetActive(true);
            Util.DoEvent(GameManager.entityManager.Player as Avatar, eventname.操作相机, 1);
            timerManager.GetInstance().addTimer(0.4f, (timerID, userData) =>
            {
                child.gameObject.SetActive(false);
                showIndex++;
                // Wraps around: with 3 photos, index 2 advances to 0.
                showIndex = showIndex % photos.Count;
                show();
                GameManager.GetInstance().AddPlayerExp(1);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
