/*
 * Scroll-view cell that labels itself with its one-based position on each Reload, and reports that
 * same number to the Sample2 singleton when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

public class ItemHorizontal2 : InfinityBaseItem {

    public Image image;
    public Text text;

    public override void Reload (InfinityScrollView _infinity, int _index)
    {
	    base.Reload(_infinity, _index);
	    text.text = (Index + 1).ToString();
    }

    public void OnClick()
    {
	    SingletonMono<Sample2>.Instance.OnClickItem(Index + 1);
    }
}
