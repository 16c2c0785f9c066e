/*
 * Relays messages from the native ad layer to the IAdHelper given to Init. The object is hidden
 * and, as its creators set it up, survives scene loads. Every handler does nothing until Init has
 * run.
 */
using UnityEngine;
public class Ad_Helper : MonoBehaviour
{
    private IAdHelper adHelper;
    private void Awake()
    {
        // Only hides the object from the Hierarchy window; the component keeps receiving messages.
        transform.hideFlags = HideFlags.HideInHierarchy;
    }
    public void Init(IAdHelper ad)
    {
        adHelper = ad;
    }

    void OnReward(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnRewardSuc(str);
    }
    void OnVideoOpen(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnRewardOpen(str);
    }
    void OnVideoClose(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnRewardClose(str);
    }
    void OnVideoLoaded(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnRewardLoaded(str);
    }
    void OnInterstitialClose(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnInterstitialClose(str);
    }
    void OnInterstitialOpen(string str)
    {
        if (adHelper == null)
            return;
        adHelper.OnInterstitialOpen(str);
    }
}
