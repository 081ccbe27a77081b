/*
 * Orbit camera around a chosen target Transform. getCameraTarger picks the target and snaps behind
 * it. Each LateUpdate then repositions the camera from its yaw, pitch and distance fields, with
 * wheel zoom, right-drag orbiting, and easing back behind the target while movement axes are used
 * and no mouse button is held. Several steps write transform.position in one frame, and
 * CameraAvoidObstacles runs last, so its distance, shortened when a line from target to camera
 * hits a collider, sets the final position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class cameraC : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the latest started instance, as a static handle for other code.
    /// </summary>
    public static cameraC cc;

    private LayerMask mask;

    public Transform target;//目标不是相机 是角色

    public float distance = 8f;

    public Vector3 currentposition;
//        当前位置
    public Vector3 desirePosition;
//        目的位置
    public Vector3 tragerWorldPosition;
//        目标世界坐标
    public float currentDistanceToTarger;
//        当前与目标距离
    public float desireDistanceToTarger;
//        与目标距离

    public Transform camera;
//        相机
    public float CurrentCameraRotation;
    public float CurrentCameraRotationX;
    public float CurrentCameraRotationZ;
//        摄像机移动设置
    public float desiredDistance;
    public float currentDistance;
    public float correctedDistance;
    public float yVelocity;
    public float zVelocity;
    /// <summary>
    /// Zoom range; it also clamps the obstacle-corrected distance, so the camera stays at least
    /// mixdistance away even when a wall is nearer.
    /// </summary>
    public float maxdistance = 20f;
    public float mixdistance = 0.5f;
    public bool boxIsOpen;
    /// <summary>
    /// Last orbit orientation built by CameraAroundPlayer or CameraFollowBehandPlayer;
    /// CameraAvoidObstacles places the camera along it.
    /// </summary>
    public Quaternion rotation;//Euler 是欧拉角
    public Vector3 position1;
    public float smooth;

    public float yMinLimit = -80f;
    public float yMaxLimit = 80f;
    public float targerDre;
//        设置摄像机跟随方式
    public bool CameraNoFree = true;
    public bool isPressR_Mouse;
    public bool isPressL_Mouse;
    public bool isBehandPlayer = false;

    void Start()
    {
        cc = this;
        
        CurrentCameraRotation = transform.eulerAngles.y;
        CurrentCameraRotationX = transform.eulerAngles.x;
        CurrentCameraRotationZ = transform.eulerAngles.z;
        desiredDistance = distance;
        currentDistance = distance;
        correctedDistance = distance;
        camera = transform;

    }


    bool CheckGuiRaycastObjects()
    {

        return false;
    }

    /// <summary>
    /// 选中角色后 相机方向值
    /// </summary>
    /// <param name="child"></param>
    public void getCameraTarger(Transform child)
    {
        target = child;
        // The target must have a parent, whose yaw is stored. The camera starts desiredDistance
        // back along the target yaw and current pitch; yaw 90 and pitch 0 at distance 8 put it 8
        // units toward -X.
        targerDre = target.parent.transform.eulerAngles.y;
        transform.position = target.position - Quaternion.Euler(transform.eulerAngles.x,
                                 target.eulerAngles.y, 0)
                                 * Vector3.forward * desiredDistance;
        transform.eulerAngles =
            new Vector3(transform.eulerAngles.x, target.eulerAngles.y, transform.eulerAngles.z);
        currentDistanceToTarger = 5;
        // Called here so the rotation field is set before the first LateUpdate obstacle pass reads
        // it.
        CameraAroundPlayer();

    }


    void LateUpdate()
    {
        if (target == null) return;
        // Order matters: follow and zoom set a base position, later input steps may replace it,
        // and the final CameraAvoidObstacles overrides it with the corrected distance.
        ChangeCameraBehandPlayer();
        CameraFollowPlayer();
        CameraZoom();

        //鼠标左键
        if (Input.GetButton("Fire1"))
        {
            if (CheckGuiRaycastObjects())
                return;

            isPressL_Mouse = true;
        }
        else
        {
            isPressL_Mouse = false;
        }

        //鼠标右键
        if (Input.GetButton("Fire2"))
        {
            if (CheckGuiRaycastObjects())
                return;

            isPressR_Mouse = true;
        }
        else
        {
            isPressR_Mouse = false;
        }

        if (isPressR_Mouse)
        {
            CameraAroundPlayer();
        }


        // Movement-axis input with neither mouse button held eases the yaw back toward the
        // target's yaw.
        if ((Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0))
        {
            if (!isPressR_Mouse && !isPressL_Mouse)
            {
                CameraFollowBehandPlayer();
            }
        }

        CameraAvoidObstacles();
    }


    #region CONTROL

//    相机跟随本体转圈
    void CameraFollowPlayer()
    {
        position1 = target.position;
        position1 +=
            Quaternion.Euler(CurrentCameraRotationX, CurrentCameraRotation, 0) *
            new Vector3(0.0f, 0.0f, -desiredDistance);
        transform.position = position1;
    }

//    相机在本体后移动
    void CameraFollowBehandPlayer()
    {
        float rot = target.eulerAngles.y;
        float pitch = transform.eulerAngles.x;
        // SmoothDampAngle takes the shorter way around 360 degrees and settles in about 0.2 s;
        // yVelocity carries its speed between frames.
        CurrentCameraRotation = Mathf.SmoothDampAngle(CurrentCameraRotation, rot, ref yVelocity, 0.2f);
        rotation = Quaternion.Euler(pitch, CurrentCameraRotation, 0);
        transform.position = target.position - (rotation * Vector3.forward * desiredDistance);
        transform.LookAt(target);
        
        
    }

    
    /// <summary>
    /// 相机移动
    /// </summary>
    void CameraAroundPlayer()
    {
        transform.LookAt(target);

        // Mouse motion times 10 gives degrees; vertical motion is subtracted from pitch before the
        // limits apply.
        CurrentCameraRotation += Input.GetAxis("Mouse X") * 10f;
        CurrentCameraRotationX -= Input.GetAxis("Mouse Y") * 10f;
        CurrentCameraRotationX = ClampAngle(CurrentCameraRotationX, yMinLimit, yMaxLimit);
        rotation = Quaternion.Euler(CurrentCameraRotationX, CurrentCameraRotation, 0);
        transform.rotation = rotation;
        transform.position = target.position - (rotation * Vector3.forward * desiredDistance);
        transform.LookAt(target);
    }


    /// <summary>
    /// 滚轮拉近拉远相机
    /// </summary>
    void CameraZoom()
    {
        // Scroll input times 10 changes the distance, so a 0.1 scroll step moves 1 unit closer,
        // clamped to 0.5–20 by default.
        desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * 10f;
        desiredDistance = Mathf.Clamp(desiredDistance, mixdistance, maxdistance);
        correctedDistance = desiredDistance;
        CameraAvoidObstacles();
    }

    /// <summary>
    /// 通过控制玩家转向改变相机方向
    /// </summary>
    void ChangePlayerRotation()
    {
        float Camera_dre = transform.eulerAngles.y;
        float player_dre = target.eulerAngles.y;
        targerDre = Camera_dre;
        Debug.Log("00");
    }

    private void CameraAvoidObstacles()
    {
        RaycastHit hit;
        bool isColliderd = false;
        Debug.DrawLine(target.position, transform.position, Color.red);
        // If geometry lies between target and camera, the wanted distance becomes 1 unit short of
        // the hit point.
        if (Physics.Linecast(target.position, transform.position, out hit))
        {
            correctedDistance = Vector3.Distance(target.position, hit.point);
            correctedDistance = correctedDistance - 1.0f;
            isColliderd = true;
        }

        // With a clear line, or when moving outward, the distance eases over time; when a hit
        // pulls it inward it snaps in the same frame.
        currentDistance = !isColliderd || correctedDistance > currentDistance
            ? Mathf.Lerp(currentDistance, correctedDistance, Time.deltaTime * 1.5f)
            : correctedDistance;
        currentDistance = Mathf.Clamp(currentDistance, mixdistance, maxdistance);
        transform.position = target.position - (rotation * Vector3.forward * currentDistance);
        

    }


    /// <summary>
    /// 限制X轴相机移动幅度
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    private float changeEulerAngles_X(float angle)
    {
        if (CurrentCameraRotationX > 20 || CurrentCameraRotationX < 10)
        {
            return Mathf.Clamp(angle, 10, 20);
        }

        return angle;
    }

    /// <summary>
    /// 限制摄像機垂直角度
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private float ClampAngle(float angle, float min, float max)
    {
        // Brings angles just past ±360 back by one turn before clamping, e.g. 370 becomes 10,
        // which stays inside ±80.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// 相机是否在玩家对应方向
    /// </summary>
    void ChangeCameraBehandPlayer()
    {
        float player_dre = target.eulerAngles.y;
        // Exact float comparison of the two yaws, so even a tiny difference counts as not behind.
        if (CurrentCameraRotation == player_dre)
        {
            isBehandPlayer = true;
        }
        else
        {
            isBehandPlayer = false;
        }
    }

    #endregion
}
