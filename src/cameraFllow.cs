/*
 * Follow camera. Each frame it searches for an object tagged "player" until it finds one and takes
 * that object's child named "camera" as its target. In LateUpdate it then places itself
 * desiredDistance back from that target, using pitch 30 and the starting yaw. This script sets the
 * rotation only in Start, so it moves the camera without turning it.
 */
using UnityEngine;

public class cameraFllow : MonoBehaviour {
    public static cameraFllow instance;
    private Transform target;
//传入玩家 

    public float CurrentCameraRotationX;
    public float CurrentCameraRotationZ;
    public float CurrentCameraRotation;
    public float desiredDistance;
    public float distance;
    // Use this for initialization
    void Start() {

        instance = this;
        CurrentCameraRotation = transform.eulerAngles.y;
        CurrentCameraRotationX = 30;
        CurrentCameraRotationZ = transform.eulerAngles.z;
        distance = 8;
        desiredDistance = distance;
        transform.rotation = Quaternion.Euler(new Vector3(30, 0, 0));

    }

    // Update is called once per frame
    void Update() {
        if (target == null)
        {
            // Retried every frame while there is no target; if the player has no "camera" child,
            // Find returns null and the search repeats.
            if (GameObject.FindGameObjectWithTag("player") != null)
                target = GameObject.FindGameObjectWithTag("player").transform.Find("camera");
        }
        if (target == null)
        {
            return;
        }
    }
    void LateUpdate()
    {
        if (target != null) {
            CameraFollowPlayer();
        }
    }
    void CameraFollowPlayer()
    {
        Vector3 position = target.position;
        position +=
            Quaternion.Euler(CurrentCameraRotationX, CurrentCameraRotation, 0) *
            new Vector3(0.0f, 0.0f, -desiredDistance);
        transform.position = position;
    }
}
