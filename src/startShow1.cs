/*
 * Init is empty, so this adds no trigger of its own for OnOpen.
 */
using UnityEngine;

public class startShow1 : newPBase {
    public override void Init()
    {

    }
}
