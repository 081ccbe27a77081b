using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ClickCold : MonoBehaviour {
    private Vector3 targetPos= new Vector3(5.34f, 2.79f, 10f);
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform, Click, "onClick");
    }

    bool isClick;
    private void Click(Transform tr) {
        // A tap while the coin is already flying is ignored, so its coins are given once.
        if (isClick) {
            return;
        }
        isClick = true;
        // OnKill also fires on normal completion, so the coins are added and the object destroyed
        // once the move ends.
        tr.DOMove(targetPos, 1f).OnKill(() => {
            ((Avatar)GameManager.entityManager.Player).coin += 2;
            Destroy(this.gameObject);
        });
        
    }
    // Update is called once per frame
    void Update () {
		
	}
}
