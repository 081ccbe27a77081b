/*
 * Base for items reset by allLajiManager.initAll; its init does nothing.
 */
using UnityEngine;

public class baseLaJi : MonoBehaviour {
    
    public virtual void init() {

    }
    
}
