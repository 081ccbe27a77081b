/*
 * Parent of the trash items: initAll reactivates each child and calls init on those with a
 * baseLaJi component, and AddExp reports one cleanup event for the player.
 */
using UnityEngine;

public class allLajiManager : MonoBehaviour {
    Avatar avatar;

    private void Start() {
        avatar = GameManager.entityManager.Player as Avatar;
    }
    public void AddExp() {
        print("清理垃圾成功----加经验");
        Util.DoEvent(avatar, eventname.清理垃圾一次, 1);
    }

    internal void initAll() {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
            baseLaJi b = transform.GetChild(i).GetComponent<baseLaJi>();
            if (b == null) {
                continue;
            }
            b.init();
        }
    }
}
