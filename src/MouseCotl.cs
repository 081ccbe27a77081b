/*
 * Walks a CharacterController along X at a fixed speed and, when clicked while no UI panel is
 * shown, reverses both its direction and its facing. The first click on each instance also grants
 * the player 2 experience. A timer set up in Start calls heatBreat, which destroys the object once
 * it has fallen below y = -10.
 */
using UnityEngine;

/// <summary>
/// 用户交互逻辑
/// </summary>
public class MouseCotl :MonoBehaviour {
    CharacterController controller;
    /// <summary>
    /// Starts toward -X to match angleY 0; init and Click always change dir and angleY together.
    /// </summary>
    Vector3 dir = new Vector3(-1, 0, 0);
    float speed = 2;
    int angleY = 0;
    bool addExp;

    void Start()
    {
        // Turns off collisions between physics layers 18 and 9 for the whole scene, not just for
        // this object.
        Physics.IgnoreLayerCollision(18, 9);
        timerManager.GetInstance().addTimer(transform,0,1,heatBreat);
        controller = transform.GetComponent<CharacterController>();
    }
    /// <summary>
    /// 该方法在实例化该对象的时候使用，指定运动方向
    /// </summary>
    /// <param name="i"></param>
    public void init(int i)
    {
        angleY = i;
        if (angleY == 0)
        {
            dir = new Vector3(-1, 0, 0);
        }
        else
        {
            dir = new Vector3(1, 0, 0);
        }
        // The value passed in is used directly as the Y angle, so it should be 0 or 180.
        transform.localRotation = Quaternion.Euler(0, angleY, 0);
    }

    public void Click()
    {
        // Flips dir and angleY as a pair so the facing matches the movement; for example, dir -X
        // with angle 0 becomes +X with angle 180.
        if(dir.x == -1)
        {
            dir = new Vector3(1, 0, 0);
        }
        else
        {
            dir = new Vector3(-1, 0, 0);
        }
        if (angleY == 0)
        {
            angleY = 180;
        }
        else
        {
            angleY = 0;
        }
        transform.localRotation = Quaternion.Euler(0, angleY, 0);

        // addExp limits the experience reward to the first click of this instance.
        if (!addExp)
        {
            addExp = true;
            GameManager.GetInstance().AddPlayerExp(2);
        }
    }

    private void OnMouseUp()
    {
        if (GameManager.isUIShow)
        {
            return;
        }
        Click();
    }
    void heatBreat(int timerID, object[] args)
    {
        if (transform.position.y < -10)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        // SimpleMove applies gravity itself and takes a speed in units per second, so dir * speed
        // moves the object 2 units per second along X.
        controller.SimpleMove(dir * speed);
    }
}
