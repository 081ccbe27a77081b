/*
 * Hit effect: starts transparent, fades in over 0.05 s, holds full alpha for 0.15 s through a fade
 * to 1, fades out in 0.1 s, then destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class txDes : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        transform.GetComponent<Image>().
            DOFade(1, 0.05f).OnComplete(()=> {
                transform.GetComponent<Image>().
                DOFade(1, 0.15f).OnComplete(()=>{
                    transform.GetComponent<Image>().DOFade(0,0.1f).OnComplete(()=> {
                        Destroy(this.gameObject);
                    });
                });
            });
	}

}
