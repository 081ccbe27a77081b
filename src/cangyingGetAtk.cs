/*
 * Forwards a mouse press on this collider to the parent's cangying hit handler.
 */
using UnityEngine;

public class cangyingGetAtk : MonoBehaviour {
    private void OnMouseDown()
    {
        transform.parent.GetComponent<cangying>().GetAtk();
    }
}
