/*
 * Drives a curtain-like child that the player drags vertically within a 2.16-unit band below its
 * start height, darkening closeImage as it lowers. Begin-drag records the child position and
 * pointer point. Each drag offsets the child by the pointer movement and clamps it. End-drag
 * reports the window event, plays a sound and punches the child. A click instead cycles windowSp
 * through allSprite.
 */
using DG.Tweening;
using UnityEngine;

public class DragWind : MonoBehaviour {

    Transform child;
    private Vector3 m_TargetScreenVec;
    Vector3 oldPOs;
    Vector3 pressPos;
    Vector3 pressPoint;
    float OldY;
    public Sprite[] allSprite;
    public SpriteRenderer windowSp;
    int curShow;
    public SpriteRenderer closeImage;
    // Use this for initialization
    void Start() {
        ColiderEvent.AddOnEvent(transform, onEndDrag, "onEndDrag");
        ColiderEvent.AddOnEvent(transform, onDrag, "onDrag");
        ColiderEvent.AddOnEvent(transform, onBeginDrag, "onBeginDrag");
        ColiderEvent.AddOnEvent(transform, onClick, "onClick");
        // The dragged part is the first grandchild; OldY, its world Y at start, is the top of the
        // band.
        child = transform.GetChild(0).GetChild(0);
        OldY = child.position.y;
    }

    public void setCloseColor( float posy) {
        if (closeImage == null) {
            return;
        }
        // f is the fraction lowered, from 0 at OldY to 1 at OldY - 2.16; posy = OldY - 1.08 gives
        // f = 0.5 and alpha 0.4.
        float f = (OldY - posy) / (2.16f);
        closeImage.color = new Color(0, 0, 0, 0.8f* f);
    }

    void onClick(Transform tr) {
        if (allSprite.Length == 0) {
            return;
        }
        curShow++;
        // Wraps the index; curShow starts at 0, so the first click shows index 1, or index 0 when
        // there is one sprite.
        curShow = curShow % allSprite.Length;
        windowSp.sprite = allSprite[curShow];
        Util.DoEvent(GameManager.entityManager.Player as Avatar, eventname.操作窗户, 1);
    }

    void onBeginDrag(Transform tr) {
        oldPOs = child.position;
        pressPoint = Util.GetWorldPoint(child);
    }
    void onEndDrag(Transform tr) {
        Util.DoEvent(GameManager.entityManager.Player as Avatar, eventname.操作窗户, 1);
        GameManager.GetInstance().PlayeAudioEffect("拉窗帘新", false);
        child.DOPunchPosition(new Vector3(0, 0.2f, 0), 0.5f);
    }
    void onDrag(Transform tr) {
        Vector3 worldPos = Util.GetWorldPoint(child);
        Vector3 pos = pressPoint - worldPos;
        // The new Y is the start Y plus the pointer's vertical movement since the press.
        float y = oldPOs.y - pos.y;
        if(y >OldY) {
            y = OldY;
        }else if(y < OldY - 2.16f) {
            y = OldY - 2.16f;
        }
        setCloseColor(y);
        child.position = new Vector3(child.position.x,y,child.position.z);
    }
}
