// Stand-in for the OneP InfinityScrollView asset (a recycling scroll view): the scroll view makes its items from
// its item template under itself, one after the other, and tells each item its index through Reload.
using UnityEngine;

namespace OneP.InfinityScrollView
{
    public class InfinityScrollView : MonoBehaviour
    {
        public GameObject itemTemplate;
        public int itemCount;
        public bool horizontal;

        void Start()
        {
            Vector2 size = itemTemplate.GetComponent<RectTransform>().sizeDelta;
            for (int i = 0; i < itemCount; i++)
            {
                GameObject item = Instantiate(itemTemplate, transform);
                item.name = i.ToString();
                item.transform.localPosition = itemTemplate.transform.localPosition
                    + (horizontal ? new Vector3(size.x * i, 0, 0) : new Vector3(0, -size.y * i, 0));
                item.SetActive(true);
                item.GetComponent<InfinityBaseItem>().Reload(this, i);
            }
        }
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
