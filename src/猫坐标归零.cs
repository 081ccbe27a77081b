/*
 * In Awake, calls initCatPos on Map_xinshoucun_Manager's current scene.
 */
using UnityEngine;

public class 猫坐标归零 : MonoBehaviour {

    private void Awake()
    {
        Map_xinshoucun_Manager.instance.getCurScene().initCatPos();
    }
    private void Update()
    {
        
    }
}
