/*
 * A draggable trash item. Begin-drag swaps the nor view for the drag view, and each drag follows
 * the pointer through the found camera. End-drag discards the item if it is over an object named
 * 垃圾桶, telling the parent to add experience. Otherwise it corrects the position: an item below
 * -2.95368 moves to y 2.94, and x is clamped to ±6.62. Touching a collider tagged ground restores
 * the nor view.
 */
using UnityEngine;
using DG.Tweening;

public class laji : baseLaJi {
    private Vector3 m_TargetScreenVec;
    Vector3 oldPOs;
    Vector3 pressPos;
    Vector3 oldPOs11;
    float OldY;
    Camera camera;
    Transform norTr;
    Transform dragTr;
    Vector3 curPos;

    private void Awake() {
        norTr = transform.Find("nor");
        dragTr = transform.Find("drag");
        // Objects on layer 15 do not collide with each other.
        Physics.IgnoreLayerCollision(15, 15);
        // Needs a scene object with exactly this name and a Camera; it is looked up once.
        camera = GameObject.Find("Main Camera-zjiao").GetComponent<Camera>();
        ColiderEvent.AddOnEvent(transform, onEndDrag, "onEndDrag");
        ColiderEvent.AddOnEvent(transform, onDrag, "onDrag");
        ColiderEvent.AddOnEvent(transform, onBeginDrag, "onBeginDrag");
        isInit = true;
    }

    void onBeginDrag(Transform tr) {
        pressPos = transform.position;
        norTr.gameObject.SetActive(false);
        dragTr.gameObject.SetActive(true);
    }

    public override void init() {
        base.init();
        // Zero means no position is stored yet, so the first call records the spot and later calls
        // return the item to it before deactivating it.
        if (oldPOs == Vector3.zero) {
            oldPOs = transform.position;
        } else {
            transform.position = oldPOs;
        }
        gameObject.SetActive(false);
    }

    void onEndDrag(Transform tr) {
        // Casts from the item along its forward axis up to 100 units and checks every hit by name,
        // not just the nearest.
        RaycastHit[] rayAll = Physics.RaycastAll(transform.position, transform.forward, 100);
        if (rayAll.Length > 0) {
            for (int i = 0; i < rayAll.Length; i++) {
                if (rayAll[i].collider.name == "垃圾桶") {
                    transform.gameObject.SetActive(false);
                    transform.parent.SendMessage("AddExp");
                    return;
                }
            }
        }
        if(transform.position.y < -2.95368f){
            transform.position = new Vector3(transform.position.x,2.94f,transform.position.z);
        }
        if(transform.position.x < -6.62f) {
            transform.position = new Vector3(-6.62f, transform.position.y, transform.position.z);
        }
        // For example, x = 7 becomes 6.62.
        if (transform.position.x > 6.62f) {
           transform.position = new Vector3(6.62f, transform.position.y, transform.position.z);
        }
    }
    void onDrag(Transform tr) {
        transform.position = Util.GetScreenPoint(transform, camera);
    }
    bool isInit;
    private void OnCollisionEnter(Collision collision) {
        if (!isInit) {
            return;
        }
        // Landing on the ground switches back to the resting view.
        if (collision.transform.tag == "ground") {
            norTr.gameObject.SetActive(true);
            dragTr.gameObject.SetActive(false);
        }
    }
}
