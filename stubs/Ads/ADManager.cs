// Stand-in for the ad SDK behind ADManager (this code's face of an ad service that is not in the files):
// no ad is ever ready unless a test's own call to ADManager.MakeReady makes one ready. A rewarded video
// that was ready is watched at once and gives its reward; an interstitial shows nothing and is counted.
using System;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    static bool rewardedReady, interstitialReady;
    public static int InterstitialsShown;

    // Test hook: makes a rewarded video and/or an interstitial ready (false takes it back).
    public static void MakeReady(bool rewarded, bool interstitial)
    {
        rewardedReady = rewarded;
        interstitialReady = interstitial;
    }

    public bool RewardedVideoReady() { return rewardedReady; }

    public bool InterstitialReady() { return interstitialReady; }

    public void PlayRewardedVideo(Action onRewarded)
    {
        if (!rewardedReady)
        {
            Debug.Log("ADManager: no rewarded video ready");
            return;
        }
        rewardedReady = false;
        Debug.Log("ADManager: rewarded video watched");
        if (onRewarded != null) onRewarded();
    }

    public void showInter()
    {
        if (!interstitialReady) return;
        interstitialReady = false;
        InterstitialsShown++;
        Debug.Log("ADManager: interstitial shown");
    }
}
