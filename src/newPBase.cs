/*
 * Base for step components that switch on every overOpens entry, switch off every overCloses entry
 * and optionally hide their own GameObject when OnOpen is called, skipping null slots. Start calls
 * the virtual Init, where subclasses hook up whatever should call OnOpen.
 */
using UnityEngine;

/// <summary>
/// 基类，每次继承时，至少重写Init方法
/// 其他功能传入需要开启的图片等控制功能即行 
/// </summary>
public class newPBase : MonoBehaviour {
    //开启的组件
    public Transform[] overOpens;
    //要关闭的组件
    public Transform[] overCloses;
    //是否让此图层关闭
    public bool overCloseSelf = false;

	public void Start () {
        Init();
	}
    //重写此方法以给该界面赋予功能
    public virtual void Init()
    {

    }
    /// <summary>
    /// 计算该此组件,质变后调用
    /// </summary>
    public void OnOpen()
    {
        foreach(var i in overOpens)
        {
            if (i == null)
                continue;
            i.gameObject.SetActive(true);
        }
        foreach (var i in overCloses)
        {
            if (i == null)
                continue;
            i.gameObject.SetActive(false);
        }
        if (overCloseSelf)
        {
            gameObject?.SetActive(false);
        }
    }
}
