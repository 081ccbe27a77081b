/*
 * Scroll-view cell that keeps the base Reload as is and, when clicked, reports its one-based
 * position to the Sample1 singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

public class InfinityItemColor : InfinityBaseItem {

    public Image image;
    public Text text;

    public override void Reload (InfinityScrollView _infinity, int _index)
    {
	    base.Reload(_infinity, _index);
    }

    public void OnClick()
    {
	    SingletonMono<Sample1>.Instance.OnClickItem(Index + 1);
    }
}
