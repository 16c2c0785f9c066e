/*
 * Opens a Facebook sharer or Twitter intent page for the game's Play Store page, which is built
 * from Application.identifier.
 */
using System;
using UnityEngine;

/// <summary>
/// Opens a network's share page for the game's store page.
/// </summary>
public class ShareManager : Singleton<ShareManager>
{
    private string StoreUrl
    {
        get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
    }

    public void FacebookShare()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(StoreUrl));
    }

    public void TwitterShare(string text)
    {
        // The text and the URL are escaped separately, so "a&b" is sent as "a%26b".
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text) + "&url=" + Uri.EscapeDataString(StoreUrl));
    }
}
