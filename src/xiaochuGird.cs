/*
 * One cell of the block-placing board. Awake caches its first child's Image as the placed block
 * and its second child's Image as the drag preview. The cell is then switched through Init,
 * ShowShadow, ShowType and OkAni.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 1010小游戏的棋盘格子：第一个子物体是放下的方块，第二个是预放置拖影
/// </summary>
public class xiaochuGird : MonoBehaviour
{
    public int index;//格子索引 y*fkCount+x

    //样式颜色 1竖横条 2三格拐角 3方块 4五格拐角 5单格
    static Color[] styleColors = { new Color(0, 0, 0, 0), new Color(0.3f, 0.7f, 1f), new Color(1f, 0.6f, 0.2f), new Color(0.4f, 0.85f, 0.4f), new Color(0.9f, 0.35f, 0.45f), new Color(0.95f, 0.85f, 0.3f) };

    Image typeImage;//放下的方块
    Image shadowImage;//拖影

    void Awake()
    {
        typeImage = transform.GetChild(0).GetComponent<Image>();
        shadowImage = transform.GetChild(1).GetComponent<Image>();
    }

    public void Init()
    {
        typeImage.gameObject.SetActive(false);
        shadowImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示拖影，0关闭
    /// </summary>
    public void ShowShadow(int style)
    {
        if (style == 0)
        {
            shadowImage.gameObject.SetActive(false);
            return;
        }
        // Style indexes styleColors directly, so it must be 1 to 5: slot 0 is transparent, and
        // anything above 5 throws.
        Color c = styleColors[style];
        // The preview takes the style's colour at half alpha, so style 3 gives (0.4, 0.85, 0.4,
        // 0.5).
        shadowImage.color = new Color(c.r, c.g, c.b, 0.5f);
        shadowImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 放下方块
    /// </summary>
    public void ShowType(int style)
    {
        typeImage.color = styleColors[style];
        typeImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 消除：方块去掉，格子弹一下
    /// </summary>
    public void OkAni()
    {
        typeImage.gameObject.SetActive(false);
        // Shrinks to 0.8 at once so that DOScale grows the cell back to full size over 0.2
        // seconds.
        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        transform.DOScale(Vector3.one, 0.2f);
    }
}
