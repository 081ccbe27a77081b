/*
 * Flip card. Init turns it face down with a sprite chosen from index. Show flips it in two 0.1 s
 * halves and swaps the back Image for the child face at the 90-degree midpoint. Hide waits for the
 * panel's timeGo move, then flips it back. The card takes no raycasts from Show until Hide's last
 * tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fanfanleItem : MonoBehaviour
{
    public int index;
    public bool isOK;
    
    public fantuxingPanel ftxPanel;
    // Use this for initialization
    void Start()
    {
        
    }
    public void Init(int i)
    {
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.0f);
        transform.GetComponent<Image>().enabled = true;
        transform.GetComponent<Image>().raycastTarget = true;
        isOK = false;
        transform.GetChild(0).gameObject.SetActive(false);
        index = i;
        SetImage(i);
    }

   

    public void SetImage(int index)
    {
        string spStr;
        // Pads the index into the sprite name: 7 gives "10007" and 12 gives "10012".
        if (index < 10)
        {
            spStr = "1000" + index;
        }
        else
        {
            spStr = "100" + index;
        }
        transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/"+ spStr);
    }

    public void Show()
    {
        transform.DOLocalRotate(new Vector3(0, 90, 0), 0.10f).SetEase(AnimationCurve.Linear(0f, 0f, 1f, 1f)).OnComplete(() =>
        {
            // At 90 degrees the card is edge-on, so swapping faces here hides the change.
            transform.GetComponent<Image>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.DOLocalRotate(new Vector3(0, 180, 0), 0.10f)
                .SetEase(AnimationCurve.Linear(0f, 0f, 1f, 1f));
        });
        // Runs at once, before the tweens finish, so the card stops taking pointer raycasts
        // mid-flip.
        transform.GetComponent<Image>().raycastTarget = false;
    }
    public void Hide()
    {
        ftxPanel.timeGo.transform.DOMoveX(0, 0.20f).OnComplete(() =>
        {
            transform.DOLocalRotate(new Vector3(0, 90, 0), 0.10f).SetEase(AnimationCurve.Linear(0f, 0f, 1f, 1f)).OnComplete(() =>
            {
                transform.GetComponent<Image>().enabled = true;
                transform.GetChild(0).gameObject.SetActive(false);
                transform.DOLocalRotate(new Vector3(0, 0, 0), 0.10f)
                    .SetEase(AnimationCurve.Linear(0f, 0f, 1f, 1f)).OnComplete(() =>
                    {
                        transform.GetComponent<Image>().raycastTarget = true;
                    });

            });
        });
    }
}
