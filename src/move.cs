/*
 * Walks the cat along the x axis toward a tapped ground point. Update filters taps, clamps the hit
 * x to ±2.6 and stores it in targetPosition. moveAlongX then moves the CharacterController there
 * each frame and switches the AI between Run and Idle. Vector3.zero in targetPosition means no
 * target. In scene 6 taps are ignored and only a target set through moveToPosition or
 * SetTargetPosition is followed. The OnMouse handlers track a press on the cat's own collider and
 * pass a completed click to Click.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class move : MonoBehaviour
{
    CharacterController controller;
    private Camera palyerCamera;  //摄像机
    AI aI;
    bool canClick = false;
    bool isPres = false;
    private Vector3 MouseDownPos;
    /// <summary>
    /// Seconds since the last mouse press; Update adds deltaTime every frame and resets it to zero
    /// on a press.
    /// </summary>
    private float pressTime=0;
    /// <summary>
    /// Vector3.zero doubles as "no target", so a target at the exact origin is never walked to.
    /// </summary>
    private Vector3 targetPosition = Vector3.zero;
    /// <summary>
    /// Recomputed in moveAlongX: 0.5 when the first need is hunger, toilet or sleep, otherwise 1.
    /// </summary>
    private float speed = 1;
    void Start()
    {
        controller = transform.GetComponent<CharacterController>();
        // Needs a scene object named Main Camera-cat; the cat turns to face this camera.
        palyerCamera = GameObject.Find("Main Camera-cat").GetComponent<Camera>();
        aI = GetComponent<AI>();
    }
    /// <summary>
    /// Sets Idle, clears the target, and turns the cat toward the camera, keeping only its yaw.
    /// </summary>
    public void stop()
    {
        aI.changeMainState(MainState.Idel);
        init();
    }


    internal void init()
    {
        targetPosition = Vector3.zero;
        transform.LookAt(palyerCamera.transform);
        // Keeps only the yaw so the cat stays upright after LookAt tilted it toward the camera.
        transform.localRotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
    }

    public void showMove(int dir)
    {
        if(aI == null)
        {
            aI = GetComponent<AI>();
        }
        if (aI.mainState != MainState.Run)
        {
            aI.changeMainState(MainState.Run);
        }
        // dir picks the facing: 1 gives 90 degrees, -1 gives -90, and 0 faces forward.
        float angle = 90 * dir ;
        transform.localRotation = Quaternion.Euler(0, angle, 0);
    }

    public void lookCamera()
    {
        transform.LookAt(palyerCamera.transform);
    }

    public void showIdle()
    {
        aI.changeMainState(MainState.Idel);
        this.lookCamera();
        transform.localRotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
    }

    public void moveToPosition(Vector3 target)
    {
        if (aI.mainState != MainState.Run)
        {
            aI.changeMainState(MainState.Run);
        }
        SetTargetPosition(target);

    }

    public void SetTargetPosition(Vector3 target)
    {
        this.targetPosition = target;

    }

    float GetDistance(float a, float b)
    {
        return System.Math.Abs(a - b);
    }

    
    private void moveAlongX()
    {
        if (targetPosition == Vector3.zero)
        {
            return;
        }

        //是饥饿状态的话  就走慢点

        if (aI.allNeeds.Count > 0)
        {
            // Only the first entry in allNeeds decides the speed.
            if (aI.allNeeds[0] == Needs.饥饿 || aI.allNeeds[0] == Needs.要拉屎|| aI.allNeeds[0] == Needs.睡觉)
            {
                speed = 0.5f;
            }
            else
            {
                speed = 1f;
            }
        }
        else
        {
            speed = 1f;
        }

        
        // The 0.2 tolerance ends the walk: with the target at x 1.0 and the cat at 0.85, the gap
        // of 0.15 stops it.
        if (GetDistance(targetPosition.x, this.transform.position.x) > 0.2f)
        {
            if (aI.mainState != MainState.Run)
            {
                aI.changeMainState(MainState.Run);
            }
            // Moves toward +x facing 90 degrees, or flips to -x facing -90 degrees when the target
            // lies to the left.
            Vector3 vect = new Vector3(1, 0, 0);
            float angle = 90;
            if (targetPosition.x < this.transform.position.x)
            {
                vect *= -1;
                angle = -90;
            }

            // SimpleMove takes a speed in units per second and applies gravity itself, so no
            // deltaTime is multiplied in.
            controller.SimpleMove(vect * speed);
            transform.localRotation = Quaternion.Euler(0, angle, 0);
        }
        else
        {
            // Clearing the target before going idle stops the next Update from starting
            // another run.
            targetPosition = Vector3.zero;
            if (GameManager.Cur_scene != 6)
            {
                aI.changeMainState(MainState.Idel);//第六关的时候是被追的动作
            }
            transform.LookAt(palyerCamera.transform);
            transform.localRotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        }
    }
    private void moveTowardTarget()
    {
        if (aI.mainState != MainState.Run)
        {
            return;
        }
        if (targetPosition == Vector3.zero)
        {
            return;
        }
        if (GetDistance(targetPosition.x, this.transform.position.x) > 0.2f)
        {
            if (aI.mainState != MainState.Run)
            {
                aI.changeMainState(MainState.Run);
            }
            // Treats targetPosition as local to the cat, converts it to world space and scales the
            // offset by deltaTime and speed, then faces the target.
            Vector3 temp = transform.TransformPoint(targetPosition) - transform.position;
            controller.SimpleMove(temp * Time.deltaTime * speed);
            transform.LookAt(targetPosition);
        }
        else
        {
            targetPosition = Vector3.zero;
            aI.changeMainState(MainState.Idel);
            transform.LookAt(palyerCamera.transform);
            transform.localRotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        }
    }
    // Runs each frame, as the pointer's down and up hold for one frame.
    private void Update()
    {
        // No movement or tap handling happens while the AI is in the UP state or the controller is
        // disabled.
        if (aI.mainState == MainState.UP || (!controller.enabled) )
            return;

        // In scene 6 tap input is skipped and moveAlongX runs only while a target exists.
        if (GameManager.Cur_scene == 6)
        {
            if (targetPosition != Vector3.zero)
            {
                moveAlongX();
            }

            return;
        }


        pressTime += Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            MouseDownPos = Input.mousePosition;
            pressTime = 0;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (Util.CheckGuiRaycastObjects())
            {
                return;
            }
            if(aI.mainState == MainState.OP)
            {
                return;
            }

            // A release is rejected only if the pointer both moved and was held longer than 0.2 s.
            // A quick drag or a long still press still sets a target.
            if (MouseDownPos != Input.mousePosition && pressTime > 0.2f)
                return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Only colliders tagged ground are accepted, and x is clamped to -2.6..2.6, so a hit
            // at 3.4 targets 2.6.
            if (Physics.Raycast(ray, out hit) && hit.collider.tag == "ground")
            {
                float x = hit.point.x;
                if (x < -2.6f)
                {
                    x = -2.6f;
                }
                else if (x > 2.6f)
                {
                    x = 2.6f;
                }

                // The target's y and z are zero; moveAlongX only compares x.
                Vector3 tar = new Vector3(x, 0, 0);
                //点下了
                print(tar);

                // While the toilet need is current, the cat refuses to walk and plays noMove
                // instead.
                if (aI.isCurNeed(Needs.要拉屎))
                {
                    GetComponent<AnimationCtrl>().showAnim("noMove");
                    return;
                }

                if (GameManager.GetInstance().canMoveCat)
                    SetTargetPosition(tar);
            }
        }

       // Runs on every frame that did not return early above. A release over UI, during an
       // operation or on a rejected drag skips one step of the walk.
       moveAlongX();


    }
    /// <summary>
    /// These handlers fire for this object's collider and do nothing while UI is shown. A press
    /// sets isPres and canClick, leaving clears canClick, and re-entering while pressed restores
    /// it. A release clicks only if canClick still holds.
    /// </summary>
    private void OnMouseUp()
    {
        if (GameManager.isUIShow)
            return;

        if (canClick)
        {
            Click();
            canClick = false;
            isPres = false;
        }

    }

    /// <summary>
    /// Uses the same raycast and clamp as Update, but sets the target without checking the OP
    /// state, the toilet need or canMoveCat.
    /// </summary>
    void Click()
    {
        if (Util.CheckGuiRaycastObjects())
        {
            return;
        }

        print(123);
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);//将点击屏幕的点转换成射线。
        RaycastHit hit;
        bool isCollider = Physics.Raycast(ray, out hit);//判断射线是否碰撞到物体
        if (isCollider)//如果射线碰撞到物体
        {
            if(hit.collider.tag == "ground")
            {
                float x = hit.point.x;
                if (x < -2.6f)
                {
                    x = -2.6f;
                }
                else if (x > 2.6f)
                {
                    x = 2.6f;
                }


                // Unlike the tap path in Update, this keeps the cat's current y and z as the
                // target.
                Vector3 tar = new Vector3(x, transform.position.y, transform.position.z);
                SetTargetPosition(tar);
            }
        }
    }

    private void OnMouseEnter()
    {
        if (GameManager.isUIShow)
            return;

        if (isPres)
        {
            canClick = true;
        }
    }

    private void OnMouseDown()
    {
        if (GameManager.isUIShow)
            return;
        canClick = true;
        isPres = true;
    }

    private void OnMouseExit()
    {
        if (GameManager.isUIShow)
            return;
        canClick = false;
    }

}
