// Stand-in for the OneP InfinityScrollView asset (a recycling scroll view): the item base class whose Reload
// tells an item its index, and the scroll view type it is given.
using UnityEngine;

namespace OneP.InfinityScrollView
{
    public class InfinityScrollView : MonoBehaviour
    {
    }

    public class InfinityBaseItem : MonoBehaviour
    {
        public int Index { get; private set; }

        public virtual void Reload(InfinityScrollView _infinity, int _index)
        {
            Index = _index;
        }
    }
}
