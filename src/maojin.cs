/*
 * Drags the object in the same way as feizao. While mouse button 0 is held, the object follows the
 * pointer in the plane z = 10 with the grab offset kept, norOBJ hidden and DrageObj shown. On
 * release both visuals are swapped back and the object returns to the world position saved in
 * Start. The player's AI is cached in Start, so the player entity must exist by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class maojin : MonoBehaviour {
    public GameObject norOBJ;
    public GameObject DrageObj;
    Vector3 m_Offset;
    Vector3 m_TargetScreenVec;
    float onGroundZ = 10;
    Vector3 oldPOs;
    float workTime;
    AI aI;
    int EffcetTimerID;
    void Start () {
        aI = GameManager.entityManager.Player.OBJ.GetComponent<AI>();
        // This saves the world position, not the local one, so OnMouseUp restores the world
        // placement regardless of the parent.
        oldPOs = transform.position;
    }
    void Update () {
        
	}

    private void OnMouseUp()
    {
        norOBJ.gameObject.SetActive(true);
        DrageObj.gameObject.SetActive(false);
        transform.position = oldPOs;
    }

    IEnumerator OnMouseDown()
    {
        
        m_TargetScreenVec = Camera.main.WorldToScreenPoint (this.transform.position);

        // The offset between the object and the pointer, projected at the object's own depth, is
        // added back every frame so the grab point stays under the cursor.
        m_Offset = this.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z));
        norOBJ.gameObject.SetActive(false);
        // This runs as a coroutine once per frame until button 0 is released; OnMouseUp then
        // resets the visuals and the position.
        while (Input.GetMouseButton (0)) 
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, onGroundZ);
            m_TargetScreenVec = Camera.main.WorldToScreenPoint (new Vector3 (transform.position.x, transform.position.y, onGroundZ));
            transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z)) + m_Offset;
            transform.position = new Vector3(transform.position.x, transform.position.y, onGroundZ);
            Util.SetActive(DrageObj, true);

            yield return new WaitForEndOfFrame();
        } 
    }
}
