/*
 * Memory card game. Start links each card to this panel, wires its clicks and deals. Init gives
 * cards pair numbers in shuffled order. Click turns a card up and remembers it as firstItem; the
 * next card is compared with it, and both are marked isOK when they match or turned back down when
 * they do not. CheckOver shows overPanel when every card is isOK.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 翻翻乐小游戏：发成对的牌，翻开两张比较，一样的留着，不一样的翻回去，全部配对结束
/// </summary>
public class fantuxingPanel : MonoBehaviour
{
    public fanfanleItem[] items;//所有牌，两张一对
    public GameObject timeGo;//翻回去之前的计时
    public GameObject overPanel;//结束界面
    public Transform closeBtn;

    /// <summary>
    /// Null when no card is waiting for a partner; reset after every comparison.
    /// </summary>
    fanfanleItem firstItem;//先翻开的一张

    void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].ftxPanel = this;
            EventInterface.AddOnEvent(items[i].transform, Click);
        }
        EventInterface.AddOnEvent(closeBtn, Close);
        Init();
    }

    /// <summary>
    /// 洗牌发牌
    /// </summary>
    void Init()
    {
        List<int> pairIndexes = new List<int>();
        for (int i = 0; i < items.Length; i++)
        {
            // Integer division pairs neighbours: six cards give the numbers 1,1,2,2,3,3.
            pairIndexes.Add(i / 2 + 1);
        }
        for (int i = 0; i < items.Length; i++)
        {
            // Each number is drawn at random and removed, so every number is used exactly as often
            // as it was added.
            int r = Random.Range(0, pairIndexes.Count);
            items[i].Init(pairIndexes[r]);
            pairIndexes.RemoveAt(r);
        }
        firstItem = null;
        overPanel.SetActive(false);
    }

    void Click(Transform tr)
    {
        fanfanleItem item = tr.GetComponent<fanfanleItem>();
        // Matched cards and the card already waiting are ignored, so a card cannot be paired with
        // itself.
        if (item.isOK || item == firstItem)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        item.Show();
        if (firstItem == null)
        {
            firstItem = item;
            return;
        }
        //比较两张
        if (firstItem.index == item.index)
        {
            firstItem.isOK = true;
            item.isOK = true;
            CheckOver();
        }
        else
        {
            // A wrong pair is turned back at once, and the next click starts a new pair.
            firstItem.Hide();
            item.Hide();
        }
        firstItem = null;
    }

    //全部配对 游戏结束
    void CheckOver()
    {
        // Returns at the first unmatched card, so the end panel shows only after the last pair is
        // found.
        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].isOK)
            {
                return;
            }
        }
        overPanel.SetActive(true);
    }

    void Close(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Destroy(gameObject);
    }
}
