/*
 * Base for two-state cabinets with children named open and close. Tapping close plays soundName
 * and calls openDo, and tapping open calls closeDo. Each of these scares the cat and swaps which
 * child is active. Subclasses override openDo, closeDo and init.
 */
using UnityEngine;

public class guiziContrl : MonoBehaviour
{
    public Transform open;
    public Transform close;

    public string soundName;


    // Start is called before the first frame update
    public virtual void Start()
    {
        open = transform.Find("open");
        close = transform.Find("close");
        // soundName falls back to 开抽屉 only when it is empty; a null value is left unchanged.
        if(soundName == string.Empty)
        {
            soundName = "开抽屉";
        }
    }



    /// <summary>
    /// 关闭和打开都是
    /// </summary>
    public void click(Transform tr)
    {
        if(tr.name == "close")
        {
            GameManager.GetInstance().PlayeAudioEffect(soundName,false);
            openDo();
        }else if(tr.name == "open")
        {
            GameManager.GetInstance().PlayeAudioEffect(soundName, false);
            closeDo();
        }
        

    }

    public virtual void openDo()
    {
        GameManager.GetInstance().scareCat();
        open.gameObject.SetActive(true);
        close.gameObject.SetActive(false);
    }

    public virtual void closeDo()
    {
        GameManager.GetInstance().scareCat();
        open.gameObject.SetActive(false);
        close.gameObject.SetActive(true);
    }

    public virtual void init()
    { }
    
}
