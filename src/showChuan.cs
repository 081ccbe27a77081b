using UnityEngine;

public class showChuan : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// This is only reached by name through SendMessage, because Start registers nothing.
    /// </summary>
    void click(Transform tr)
    {
        GameManager.GetInstance().showSelpStation();
    }
}
