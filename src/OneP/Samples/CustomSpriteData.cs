/*
 * Holds a sprite together with the URL string paired with it.
 */
using UnityEngine;

namespace OneP.Samples
{
    public class CustomSpriteData
    {
        public Sprite sprite;
        public string url;
    }
}
