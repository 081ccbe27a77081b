/*
 * Lets the player drag this object in the plane z = 10. While it is held, norOBJ is swapped for
 * DrageObj; on release, norOBJ comes back and the object snaps to its starting local position. The
 * trigger named "出肥皂泡的地方" is active only while the cat's AI is in main state OP with curOPName 洗澡.
 * Entering it starts a timerManager timer whose callback spawns a copy of effct and calls
 * catProperity.bathe, and leaving the trigger cancels that timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class feizao : MonoBehaviour {
    public GameObject norOBJ;
    public GameObject DrageObj;
    public GameObject effct;
    Vector3 m_Offset;
    Vector3 m_TargetScreenVec;
    float onGroundZ = 10;
    Vector3 oldPOs;
    float workTime;
    AI aI;
    int EffcetTimerID;
    void Start () {
        // Records the resting local position that OnMouseUp snaps back to.
        oldPOs = transform.localPosition;
    }
    private void Awake()
    {
    }
    void Update () {
        
	}

    private void OnMouseUp()
    {
        norOBJ.gameObject.SetActive(true);
        DrageObj.gameObject.SetActive(false);
        transform.localPosition = oldPOs;
    }

    /// <summary>
    /// Because OnMouseDown returns IEnumerator, Unity runs it as a coroutine, so the loop below
    /// follows the pointer once per frame until button 0 is released.
    /// </summary>
    IEnumerator OnMouseDown()
    {
        m_TargetScreenVec = Camera.main.WorldToScreenPoint (this.transform.position);

        // m_Offset keeps the point that was grabbed under the cursor, so the object does not jump
        // to centre on the pointer.
        m_Offset = this.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z));
        norOBJ.gameObject.SetActive(false);
        while (Input.GetMouseButton (0)) 
        {
            // Forcing z to onGroundZ before and after the projection keeps the drag in the plane z
            // = 10, and the screen depth is recomputed from that plane each frame.
            transform.position = new Vector3(transform.position.x, transform.position.y, onGroundZ);
            m_TargetScreenVec = Camera.main.WorldToScreenPoint (new Vector3 (transform.position.x, transform.position.y, onGroundZ));
            transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z)) + m_Offset;
            transform.position = new Vector3(transform.position.x, transform.position.y, onGroundZ);
            Util.SetActive(DrageObj, true);
           
            yield return new WaitForEndOfFrame();
        } 
    }

    private void OnTriggerEnter(Collider other)
    {
        // The AI is looked up on the first trigger, since Start does not cache it in this class.
        if (aI == null)
        {
            aI = GameManager.entityManager.Player.OBJ.GetComponent<AI>();
        }
        if (aI.curOPName == OPName.洗澡 && aI.mainState == MainState.OP && other.name == "出肥皂泡的地方")
        {
            // Cancels the stored timer first, so re-entering the zone does not add a second bubble
            // timer.
            if (EffcetTimerID != 0)
            {
                timerManager.GetInstance().cancelTimer(transform, EffcetTimerID);
                EffcetTimerID = 0;
            }
            EffcetTimerID = timerManager.GetInstance().addTimer(transform, 0, 0.5f, CreateEffcet);
        }
    }

   void CreateEffcet(int timerID,object[] args)
    {
        // Only the timer whose ID is currently stored may spawn bubbles; callbacks from any other
        // timer are ignored.
        if(timerID == EffcetTimerID)
        {
            // The copy goes under effct's grandparent with local values kept, then is moved to
            // effct's world position.
            GameObject go = Instantiate(effct, effct.transform.parent.parent, false);
            go.transform.position = effct.transform.position;
            go.SetActive(true);
            // 肥皂泡把洗澡的猫洗干净
            aI.GetComponent<catProperity>().bathe();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Stops the bubbles when the soap leaves the zone, also when the bath has ended meanwhile.
        if (other.name == "出肥皂泡的地方")
        {
            timerManager.GetInstance().cancelTimer(transform, EffcetTimerID);

        }
    }
}
