// Stand-in for the samples of the OneP InfinityScrollView asset (OneP.Samples): the three sample scenes'
// controllers that the item scripts report their clicks to, and the six sample scene names.
using UnityEngine;

namespace OneP.Samples
{
    public enum SampleScene { Sample1, Sample2, Sample3, Sample4, Sample5, Sample6 }

    public class Sample1 : SingletonMono<Sample1>
    {
        public int lastClickItem;

        public void OnClickItem(int index)
        {
            lastClickItem = index;
            Debug.Log("Sample1: clicked item " + index);
        }
    }

    public class Sample2 : SingletonMono<Sample2>
    {
        public int lastClickItem;

        public void OnClickItem(int index)
        {
            lastClickItem = index;
            Debug.Log("Sample2: clicked item " + index);
        }
    }

    public class Sample3 : SingletonMono<Sample3>
    {
        public string lastSkipItem;

        public void OnClickSkipItem(string name)
        {
            lastSkipItem = name;
            Debug.Log("Sample3: clicked " + name);
        }
    }
}
