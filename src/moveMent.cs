/*
 * Binds to a player transform, caches its CharacterController, BoxCollider and Animator, and sets
 * the Animator triggers "tiqi" and "idle" as dragging starts and stops. changeBanding rebinds to
 * another GameObject, and init resets its rotation and flags. The mouse handlers on this object
 * track press, enter and exit, so that only a release following a press here raycasts the pointer.
 * A hit on a collider tagged "ground" sets targetPosition to the hit's X with the player's Y and
 * Z. None of the pointer handlers act while GameManager.isUIShow is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class moveMent : MonoBehaviour
{
    public Transform player;
    float speed = 1.0f;
    bool canClick;
    bool isPres;
    bool isMove;
    Vector3 targetPosition;
    CharacterController controller;
    BoxCollider boxCollider;
    Camera palyerCamera;
    Animator animator;

    bool isInit;
    bool isDrag;

    bool idle = true;
    void Start()
    {
        // A camera object with exactly this name must exist, or the GetComponent call fails.
        palyerCamera = GameObject.Find("Main Camera-cat").GetComponent<Camera>();

        controller = player.GetComponent<CharacterController>();
        boxCollider = player.GetComponent<BoxCollider>();
        animator = player.GetComponent<Animator>();
        // isInit tells init that Start has already cached the components, so init may rebind and
        // toggle them.
        isInit = true;
        animator.SetTrigger("idle");
    }

    public void changeBanding(GameObject go)
    {
        player = go.transform;
        init();
    }
    public void init()
    {
        targetPosition = Vector3.zero;
        // Faces the player 180° around Y each time it is bound or reset.
        player.localRotation = Quaternion.Euler(0, 180, 0);
        animator = player.GetComponent<Animator>();
        idle = true;
        isDrag = false;
        animator.SetTrigger("idle");

        // Toggles the components of the player now bound, and is skipped when init runs before
        // Start, which gets them itself.
        if (isInit)
        {
            controller = player.GetComponent<CharacterController>();
            boxCollider = player.GetComponent<BoxCollider>();
            controller.enabled = true;
            boxCollider.enabled = false;
        }
    }

    public void isDrage(bool isd)
    {
        // isDrag guards both directions, so each trigger fires once per change; repeated
        // isDrage(true) calls set "tiqi" only on the first one.
        if (isd)
        {
            if (isDrag)
            {
                return;
            }
            isDrag = true;
            animator.SetTrigger("tiqi");
        }
        else
        {
            if (!isDrag)
                return;
            isDrag = false;
            animator.SetTrigger("idle");
        }
    }
    private void FixedUpdate()
    {
    }
    void Click()
    {
        // The ray is cast from Camera.main, not from palyerCamera.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if(hit.collider.tag == "ground")
            {
                // Only X follows the hit, so the target differs from the player only along X.
                targetPosition = new Vector3(hit.point.x, player.position.y, player.position.z);
            }
        }
    }
    private void OnMouseUp()
    {

        if (GameManager.isUIShow)
        {
            return;
        }
        // canClick is set by OnMouseDown here, or by re-entering while still pressed, and
        // OnMouseExit clears it. For example, press, leave, then release gives no click.
        if (canClick)
        {
            Click();
            canClick = false;
            isPres = false;
        }
    }

    private void OnMouseEnter()
    {

        if (GameManager.isUIShow)
        {
            return;
        }
        if (isPres)
        {
            canClick = true;
        }
    }

    private void OnMouseDown()
    {

        if (GameManager.isUIShow)
        {
            return;
        }
        canClick = true;
        isPres = true;
    }

    private void OnMouseExit()
    {

        if (GameManager.isUIShow)
        {
            return;
        }
        canClick = false;
    }
}
