/*
 * Rotates the object by rot degrees every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class cquiRot : MonoBehaviour
{
    public Vector3 rot;
    void Update()
    {
        transform.Rotate(rot);
    }
}
