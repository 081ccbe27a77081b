/*
 * A draggable piece in the tray of the block-placing minigame. Pressing it makes it the panel's
 * selectXCItem and nowItemType, and from then on Update moves it to the pointer every frame. While
 * the button is held, the panel previews the piece at the cell under the pointer. On release over
 * a cell the panel places it with DownItem and then runs CheckDie, calling Over if that returns
 * true. Init deals a random type and puts the piece back at its tray spot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 1010小游戏托盘里的方块：按下后跟着手指拖动，手指下的格子显示拖影，松开放到棋盘上
/// </summary>
public class xiaochuItem : MonoBehaviour, IPointerDownHandler
{
    public int iType;//方块类型 1-15
    public xiaochuPanel xcPanel;
    public Sprite[] typeSprites;//各类型的图片，按类型顺序

    Vector3 startPos;//托盘里的位置
    bool isDrag;//拖动中

    void Awake()
    {
        // The local position at load becomes the home that Init and Back return to.
        startPos = transform.localPosition;
    }

    /// <summary>
    /// 发一个新的随机方块
    /// </summary>
    public void Init()
    {
        isDrag = false;
        // The integer Range excludes its upper bound, so iType is 1 to 15 and typeSprites needs 15
        // entries.
        iType = Random.Range(1, 16);
        GetComponent<Image>().sprite = typeSprites[iType - 1];
        transform.localPosition = startPos;
    }

    /// <summary>
    /// 放不下，回到托盘
    /// </summary>
    public void Back()
    {
        isDrag = false;
        transform.DOLocalMove(startPos, 0.2f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDrag = true;
        xcPanel.selectXCItem = this;
        xcPanel.nowItemType = iType;
    }

    void Update()
    {
        if (!isDrag)
        {
            return;
        }
        transform.position = Input.mousePosition;
        int index = GetGirdIndex(Input.mousePosition);
        // The previous frame's preview is cleared first, so the shadow follows the pointer instead
        // of piling up.
        xcPanel.HideItemShadow();
        if (Input.GetMouseButton(0))
        {
            //拖动中 显示拖影
            if (index >= 0)
            {
                xcPanel.nowIndex = index;
                xcPanel.CheckItem(index);
            }
            return;
        }
        //松开
        if (index >= 0)
        {
            xcPanel.nowIndex = index;
            xcPanel.DownItem();
            if (xcPanel.CheckDie())
            {
                xcPanel.Over();
            }
        }
        //没放下也没退回（越界）的退回托盘
        if (isDrag)
        {
            Back();
        }
    }

    /// <summary>
    /// 手指下的格子，不在棋盘上返回-1
    /// </summary>
    int GetGirdIndex(Vector3 pos)
    {
        xiaochuGird[] grids = xcPanel.xcGrids;
        // Half the x gap between the first two cells. A point within this distance of a cell's
        // centre on both axes hits that cell, so cells 100 apart give a 100 by 100 box each.
        float half = Mathf.Abs(grids[1].transform.position.x - grids[0].transform.position.x) / 2;
        for (int i = 0; i < grids.Length; i++)
        {
            Vector3 p = grids[i].transform.position;
            if (Mathf.Abs(pos.x - p.x) <= half && Mathf.Abs(pos.y - p.y) <= half)
            {
                // Returns the cell's own index field, not its position in the array; where two
                // boxes touch, the first cell found wins.
                return grids[i].index;
            }
        }
        return -1;
    }
}
