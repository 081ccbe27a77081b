/*
 * On contact with a "paomo"-tagged collider, plays a sound, shows the tx effect at this position
 * and scales this object to zero.
 */
using UnityEngine;

public class boxTrig : MonoBehaviour
{
    public GameObject tx;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "paomo")
        {
           audioManager.GetInstance().PlaySoundEffect("music/eff/得到宝箱");
            tx.transform.position=transform.position;
            tx.SetActive(true);
            transform.localScale=Vector3.zero;
        }
    }

   

}
