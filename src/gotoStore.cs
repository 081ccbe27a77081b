using UnityEngine;

public class gotoStore : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, Click);
    }

    /// <summary>
    /// Opens the store at the clothes page.
    /// </summary>
    void Click(Transform tr)
    {
        GameManager.GetInstance().showStore(storeShowEnum.clothes);
    }

}
