/*
 * Corpse animation: rises 0.2 units in 0.2 s, then falls 3 units over 1 s while its Image fades
 * out in 0.8 s, then destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class cangyingDie : MonoBehaviour {

	// Use this for initialization
	void Start () {
        //一下子反弹 慢慢消失
        transform.DOMoveY(transform.position.y + 0.2f, 0.2f).OnComplete(() => {
            transform.DOMoveY(transform.position.y - 3f, 1f).OnComplete(() => {
                Destroy(this.gameObject);
            });
            transform.GetComponent<Image>().DOFade(0, 0.8f);
        });
    }

}
