/*
 * A third-person controller. Each Update reads keyboard and mouse input and turns the body from an
 * accumulated yaw. It moves a CharacterController at run, walk, retreat, strafe and jump speeds.
 * LateUpdate orbits the head and its child camera by yaw and pitch, and pulls the camera in while
 * terrain lies between head and camera. If no camera is assigned and Camera.main is missing,
 * Awake, Update and LateUpdate all return early.
 */
using UnityEngine;

public class UPlayerController : MonoBehaviour
{
    public float speed;
    // 角色移动速度
    public float runSpeed = 6f;
    public float walkSpeed = 3f;
    public float retreatSpeed = 2f;
    // 摄像机球半径
    public float cameraDistance = 5f;
    public float cameraZoomNear = 0.01f;
    public float cameraZoomFar = 30f;
    // 鼠标滑动阀值
    public float mouseXAxis = 15f;
    public float mouseYAxis = 15f;
    // 鼠标滚动速度
    public float mouseWheelVelocity = 3f;
    // 角色跳阀值
    public float jumpVelocity = 15f;
    // 角色下滑阀值
    public float dropVelocity = 10f;
    // 重改摄像机球半径
    public float cameraReviseDistance = 1f;
    // 摄像机高阀值
    public float cameraClampMin = -70f;
    public float cameraClampMax = 90f;
    // 旋转阀值
    public float offsetAngle = 90f;
    // 头部
    public Transform headTransform;
    // 摄像机
    public Transform cameraTransform;

    private CharacterController characterController;
    protected Vector3 moveDirection;
    /// <summary>
    /// Positive while rising after a jump; otherwise it is a constant downward push of
    /// -dropVelocity.
    /// </summary>
    protected float verticalVelocity;

    /// <summary>
    /// Accumulated yaw (mouseX) and pitch (mouseY) in degrees, built up from mouse drags and A/D
    /// turning.
    /// </summary>
    protected float mouseX;
    protected float mouseY;
    /// <summary>
    /// The angles and camera forward saved when the left button goes down, restored or reused while
    /// it is held.
    /// </summary>
    protected float prevMouseX;
    protected float prevMouseY;
    protected Quaternion prevQuaternion;

    protected Vector3 prevForward;
    protected bool isJumping;
    protected float mouseXVelocity;
    protected float currentJumpVelocity;
    protected string roleActionEnum;
    // 左右Q|E方向
    protected float horizontalQEDirection;
    // 左右旋转方向
    protected float horizontalDirection;
    // 前后方向
    protected float verticalDirection;
    // 鼠标(X,Y)方向
    protected float mouseXDirection;
    protected float mouseYDirection;
    // 鼠标滚轮方向
    protected float mouseScrollWheelDirection;
    // 角色移动(X,Y)方向
    protected float horizontalValue;
    protected float verticalValue;
    // 按键状态判断
    protected bool jumpStatus;
    protected bool buttonDownLeftStatus;
    protected bool buttonUpLeftStatus;
    protected bool buttonLeftStatus;
    protected bool buttonRightStatus;
    protected bool shiftLeftStatus;
    protected bool shiftRightStatus;

    private void Awake()
    {
        if (this.cameraTransform == null && Camera.main != null)
        {
            this.cameraTransform = Camera.main.transform;
        }
        if (this.cameraTransform == null)
        {
            return;
        }

        // Update moves this controller, so one must exist on this object or on a child.
        this.characterController = this.GetComponentInChildren<CharacterController>();
        // 初始化摄像机
        this.cameraTransform.parent = this.headTransform;
        this.cameraTransform.localPosition = new Vector3(0f, 0f, 0f);
        // Setting the world position after parenting moves the camera onto this object's position,
        // replacing the zero local position set just before.
        this.cameraTransform.position = base.transform.position;
        this.verticalVelocity = 0f;
    }

    protected virtual void InitInputData()
    {
        if (this.cameraTransform == null)
        {
            return;
        }

        this.horizontalQEDirection = 0f;
        // 获取人物移动方向
        //获取水平轴（A 和 D / 左和右箭头）对应的值（-1.0 .. 1.0）。
        this.horizontalDirection = Input.GetAxisRaw("Horizontal");
        //获取竖直轴（W 和 S / 上和下箭头）对应的值（-1.0 .. 1.0）
        this.verticalDirection = Input.GetAxisRaw("Vertical");
        //获取鼠标水平移动轴对应的值（-1.0 .. 1.0）
        this.mouseXDirection = Input.GetAxis("Mouse X") * this.mouseXAxis;
        //获取鼠标竖直移动轴对应的值（-1.0 .. 1.0）
        this.mouseYDirection = Input.GetAxis("Mouse Y") * this.mouseYAxis;
        //获取鼠标滚轮对应的值（-1.0 .. 1.0）
        this.mouseScrollWheelDirection = Input.GetAxis("Mouse ScrollWheel");
        //获取鼠标按键“0”和“1”按下的状态
        this.buttonDownLeftStatus = Input.GetMouseButtonDown(0);
        this.buttonLeftStatus = Input.GetMouseButton(0);
        this.buttonRightStatus = Input.GetMouseButton(1);
        this.buttonUpLeftStatus = Input.GetMouseButtonUp(0);

        // 设置人物旋转（Q－左转; E－右转）
        if (!this.buttonLeftStatus && Input.GetKey(KeyCode.Q))
        {
            this.horizontalQEDirection = -1;
        }
        if (!this.buttonLeftStatus && Input.GetKey(KeyCode.E))
        {
            this.horizontalQEDirection = 1;
        }

        // 跳状态判断（空格键）
        this.jumpStatus = Input.GetKey(KeyCode.Space);

        // 判断角色是跑还是走（Shitf－走）
        this.shiftLeftStatus = Input.GetKey(KeyCode.LeftShift);
        this.shiftRightStatus = Input.GetKey(KeyCode.RightShift);
    }

    private void Update()
    {
        if (this.cameraTransform == null)
        {
            return;
        }
        // 判断人物行走方向
        this.InitInputData();

        // 判断游戏角色是否在跳
        bool isGrounded = this.IsGrounded();
        // A jump starts only when grounded and not already jumping, and it sets the upward speed
        // to jumpVelocity (15).
        if (isGrounded && this.jumpStatus && !this.isJumping)
        {
            this.isJumping = true;
            this.verticalVelocity = this.jumpVelocity;
        }
        // Rising speed eases toward -dropVelocity over about 0.15 s. Once it turns negative, the
        // else branch ends the jump and the character falls at a constant dropVelocity. While
        // standing, the same push keeps the controller's Below flag set for IsGrounded.
        if (this.isJumping && this.verticalVelocity >= 0)
        {
            this.verticalVelocity = Mathf.SmoothDamp(this.verticalVelocity, -this.dropVelocity, ref this.currentJumpVelocity, 0.15f);
        }
        else
        {
            this.isJumping = false;
            this.verticalVelocity = -this.dropVelocity;
        }

        // 判断摄像机是远是近
        if (this.mouseScrollWheelDirection != 0f)
        {
            // Scrolling up shortens the distance; for example, 0.1 of scroll times 3 brings the
            // camera 0.3 units closer. The result is then clamped to the range cameraZoomNear to
            // cameraZoomFar.
            if (this.cameraDistance >= this.cameraZoomNear && this.cameraDistance <= this.cameraZoomFar)
            {
                this.cameraDistance -= this.mouseScrollWheelDirection * this.mouseWheelVelocity;
            }
            if (this.cameraDistance < this.cameraZoomNear)
            {
                this.cameraDistance = this.cameraZoomNear;
            }
            if (this.cameraDistance > this.cameraZoomFar)
            {
                this.cameraDistance = this.cameraZoomFar;
            }
            this.cameraDistance = Mathf.Max(0.01f, this.cameraDistance);
        }

        // 按下鼠标左键时记录当前视角
        if (this.buttonDownLeftStatus)
        {
            this.prevMouseX = this.mouseX;
            this.prevMouseY = this.mouseY;
            this.prevForward = this.cameraTransform.TransformDirection(Vector3.forward);
        }
        if (this.buttonLeftStatus || this.buttonRightStatus)
        {
            this.mouseX += this.mouseXDirection;
            this.mouseY += this.mouseYDirection;
        }
        if (this.buttonUpLeftStatus)
        {
            this.mouseX = this.prevMouseX;
            this.mouseY = this.prevMouseY;
        }

        // 设置角色是左转右转
        if (this.horizontalDirection != 0f && !this.buttonLeftStatus && !this.buttonRightStatus)
        {
            if (this.horizontalDirection > 0f)
            {
                this.mouseX = Mathf.SmoothDamp(this.mouseX, this.mouseX + 90f, ref this.mouseXVelocity, 0.2f);
            }
            else
            {
                this.mouseX = Mathf.SmoothDamp(this.mouseX, this.mouseX - 90f, ref this.mouseXVelocity, 0.2f);
            }
        }
        else if (this.horizontalDirection != 0f && this.buttonRightStatus)
        {
            this.horizontalQEDirection = this.horizontalDirection;
        }

        // Pitch is clamped to -70 to 90 degrees; yaw is unbounded.
        this.mouseY = Mathf.Clamp(this.mouseY, this.cameraClampMin, this.cameraClampMax);
        Quaternion quaternionY = Quaternion.AngleAxis(this.mouseX, Vector3.up);
        Quaternion quaternionX = Quaternion.AngleAxis(this.mouseY, Vector3.left);
        this.prevQuaternion = quaternionY * quaternionX;
        // Q/E offsets the body yaw from the view: by 45 degrees (half of offsetAngle) while moving
        // forward or back, and by 90 degrees while standing. For example, a yaw of 30 with E and W
        // held gives 75.
        if (this.horizontalQEDirection != 0f)
        {
            if (this.verticalDirection != 0f)
            {
                if (this.horizontalQEDirection > 0f)
                {
                    quaternionY = Quaternion.AngleAxis(this.mouseX + this.offsetAngle * 0.5f, Vector3.up);
                }
                else
                {
                    quaternionY = Quaternion.AngleAxis(this.mouseX - this.offsetAngle * 0.5f, Vector3.up);
                }
            }
            else
            {
                if (this.horizontalQEDirection > 0f)
                {
                    quaternionY = Quaternion.AngleAxis(this.mouseX + this.offsetAngle, Vector3.up);
                }
                else
                {
                    quaternionY = Quaternion.AngleAxis(this.mouseX - this.offsetAngle, Vector3.up);
                }
            }
        }
        // 设置角色
        if (!this.buttonLeftStatus)
        {
            base.transform.rotation = quaternionY;
        }
        // 设置摄像机位置
        this.cameraTransform.localPosition = new Vector3(0f, 0f, this.headTransform.transform.localPosition.z - this.cameraDistance);

        // 设置角色走路为走或者跑,
        if (this.shiftLeftStatus || this.shiftRightStatus)
        {
            this.speed = this.walkSpeed;
            this.roleActionEnum = URoleActionEnum.WALK;
        }
        else
        {
            this.speed = this.runSpeed;
            this.roleActionEnum = URoleActionEnum.RUN;
        }
        // 设置后退
        if (this.verticalDirection < 0f)
        {
            this.speed = this.retreatSpeed;
            this.roleActionEnum = URoleActionEnum.RETREAT;
        }
        // 计算三位方向移动值
        this.horizontalValue = this.horizontalQEDirection * this.speed * Time.deltaTime;
        this.verticalValue = this.verticalDirection * this.speed * Time.deltaTime;

        if (this.isJumping)
        {
            this.roleActionEnum = URoleActionEnum.JUMP;
        }

        // Idle requires no Q/E, no A/D, no forward or back input, and no jump in progress.
        if (this.horizontalQEDirection == 0f && this.horizontalDirection == 0f && this.verticalValue == 0f && !this.isJumping)
        {
            this.roleActionEnum = URoleActionEnum.IDLE;
        }


        //计算行走的三围向量
        Vector3 forward = this.cameraTransform.TransformDirection(Vector3.forward);
        // During a left drag, movement follows the forward direction saved at press time, not the
        // camera.
        if (this.buttonLeftStatus)
        {
            forward = this.prevForward;
        }
        forward.y = 0f;
        forward = forward.normalized;
        // Right is forward turned 90 degrees clockwise about Y; for example, (0,0,1) gives
        // (1,0,0). If the camera looks straight down, the flattened forward is zero and there is
        // no horizontal movement.
        Vector3 right = new Vector3(forward.z, 0f, -forward.x);
        this.moveDirection = this.horizontalValue * right + this.verticalValue * forward + new Vector3(0f, this.verticalVelocity * Time.deltaTime, 0f);

        // 控制角色动画
        this.ChangeAction(this.roleActionEnum);

        // 移动角色
        this.characterController.Move(this.moveDirection);
    }

    private void ChangeAction(string roleActionEnum)
    {

    }

    private void LateUpdate()
    {
        if (this.cameraTransform == null)
        {
            return;
        }
        // 回滚角度
        this.headTransform.rotation = this.prevQuaternion;

        // 当摄像机镜头插入模型时拉近镜头 
        RaycastHit hitAll;
        hitAll = new RaycastHit();
        // Sweeps a sphere of radius 0.15 from the head, away from the view direction, out to the
        // current camera distance.
        RaycastHit[] hits = Physics.SphereCastAll(this.headTransform.position, 0.15f, -this.cameraTransform.forward, this.cameraDistance);
        // 距离无穷大，获得射线所有碰撞中最近的地形
        hitAll.distance = float.PositiveInfinity;
        // 循环判断射线是否与地形碰撞，当碰撞时获得碰撞信息
        foreach (RaycastHit hit in hits)
        {
            Terrain hitTerrain = hit.transform.GetComponent<Terrain>();
            // Keeps the nearest hit that has a Terrain component and is neither this object nor
            // one of its direct children.
            if (hit.distance < hitAll.distance && hit.transform != base.transform && hitTerrain != null)
            {
                bool hasCharacter = false;
                // 摄像机是否插入模型中
                if (base.transform.childCount > 0)
                {
                    foreach (Transform t in base.transform)
                    {
                        if (hit.transform == t)
                        {
                            hasCharacter = true;
                            break;
                        }
                    }
                }
                if (!hasCharacter)
                {
                    hitAll = hit;
                }
            }
        }
        // 摄像机镜头与地形碰撞时拉近镜头
        if (hitAll.distance != float.PositiveInfinity)
        {
            // Each frame with a terrain hit pulls the camera in by cameraReviseDistance (1), so
            // the distance keeps shrinking until the sweep is clear.
            this.cameraDistance -= this.cameraReviseDistance;
        }
    }

    protected virtual bool IsGrounded()
    {
        // Reads the flags set by the last Move call, so the result reflects the previous frame.
        return (this.characterController.collisionFlags & CollisionFlags.Below) != 0;
    }
}
