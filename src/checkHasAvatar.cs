using UnityEngine;

/// <summary>
/// Shows the book while anything is parented under this transform, and checks again every frame.
/// </summary>
public class checkHasAvatar : MonoBehaviour {

    public GameObject book;

    bool inPath;
    string bookPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bone33";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.childCount > 0)
        {
            Util.SetActive(book, true);
        }
        else {
            Util.SetActive(book, false);
        }
    }
}
