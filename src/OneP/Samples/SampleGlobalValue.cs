/*
 * Steps sceneNow to the next of six sample scenes, wrapping 5 to 0, and loads the scene named
 * after that enum member.
 */
using UnityEngine;

namespace OneP.Samples
{
    public class SampleGlobalValue
    {
        public static SampleScene sceneNow;

        public static void GoToNextSample()
        {
            int next = (int)sceneNow;
            next++;
            next %= 6;
            sceneNow = (SampleScene)next;
            Application.LoadLevel(sceneNow.ToString());
        }
    }
}
