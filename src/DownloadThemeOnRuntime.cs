/*
 * Holds a slot theme's settings and image URLs, and downloads those images one at a time into
 * texture fields. Start sizes the arrays and requests the background. Each finished download walks
 * the texture slots again in a fixed order: the first empty slot takes the pending texture, and
 * the next empty one starts its download. A failed download retries the same slot. Ended reports
 * true once every needed slot is filled, or false after too many failures in a row, so subscribe
 * to it before calling Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeData
{
    public string themeName;
    public int gridX, gridY;
    public List<double> bets;
    public Color themeColor;

    public string lobbyLogoUrl;

    public string bgUrl;
    public string frameBgUrl;
    public string frameUrl;
    public string[] cardsUrl;
    public string[] cardsAnimSheetUrl;
    /// <summary>
    /// Each entry is passed as both grid dimensions of the matching card's sheet animation.
    /// </summary>
    public int[] cardsAnimSheetGridSize;
    /// <summary>
    /// One array per match multiplier, indexed like cardsUrl; SlotTheme packs entry i of each
    /// array, 2x through 7x, into card i's multipliers.
    /// </summary>
    public int[] cardsMultifplier2x, cardsMultifplier3x, cardsMultifplier4x, cardsMultifplier5x, cardsMultifplier6x, cardsMultifplier7x;
    public string[] blurredRowsUrl;
    public int maxBetLines;
    public string betLinesImageUrl;

    public string jackpotCardUrl;
    public string scatterCardUrl;
    public string bonusCardUrl;
    public string wildCardUrl;

    public string jackpotCardAnimSheetUrl;
    public string scatterCardAnimSheetUrl;
    public string bonusCardAnimSheetUrl;
    public string wildCardAnimSheetUrl;

    public int jackpotCardAnimSheetGridSize;
    public int scatterCardAnimSheetGridSize;
    public int bonusCardAnimSheetGridSize;
    public int wildCardAnimSheetGridSize;

    public static Dictionary<string, ThemeData> collection = new Dictionary<string, ThemeData>();

}

[System.Serializable]
public class DownloadedThemeImages
{
    public ThemeData data;
    public event System.Action<bool> Ended;
    public Texture2D lobbyLogo;
    public Texture2D bg;
    public Texture2D frameBg;
    public Texture2D frame;
    
    public Texture2D[] cards;
    public Texture2D[] cardsAnimSheet; 

    public Texture2D jackpotCard;
    public Texture2D scatterCard;
    public Texture2D bonusCard;
    public Texture2D wildCard;

    public Texture2D jackpotCardAnimSheet;
    public Texture2D scatterCardAnimSheet;
    public Texture2D bonusCardAnimSheet;
    public Texture2D wildCardAnimSheet;

    public Texture2D[] blurredRows;
    public Texture2D betLinesImage;

    Download.Image downloadProcess;
    /// <summary>
    /// Counts consecutive failures; it is reset by any successful non-null download.
    /// </summary>
    int failedAttempts = 0;

    /// <summary>
    /// Texture from the last finished download, waiting to be stored in the first empty slot of the
    /// walk.
    /// </summary>
    Texture2D latestDownloadedTex;

    public void Start(ThemeData _data)
    {
        Debug.Log("DownloadTheme "+(Ended == null));
        data = _data;
        // cardsAnimSheet is sized from cardsUrl, so cardsAnimSheetUrl needs at least that many
        // entries.
        cards = new Texture2D[data.cardsUrl.Length];
        cardsAnimSheet = new Texture2D[data.cardsUrl.Length];
        blurredRows = new Texture2D[data.blurredRowsUrl.Length];
        DownoadImage(ref bg, data.bgUrl);
    }

    /// <summary>
    /// Returns true when it starts a download, which tells the caller to stop walking. Returns
    /// false when the slot is already filled or has just taken the pending texture, so the walk
    /// moves on. Example: after bg arrives, bg takes it and returns false; frameBg is still empty
    /// with nothing pending, so it starts its download and returns true.
    /// </summary>
    bool DownoadImage(ref Texture2D refTex,string url)
    {
        if (refTex == null)
        {
            if (latestDownloadedTex == null)
            {
                downloadProcess = new Download.Image(url, true, OnDownloadImage, OnDownloadImageFail);
                return true;
            }
            else
            {
                refTex = latestDownloadedTex;
                latestDownloadedTex = null;
                return false;
            }
        }
        else return false;
    }

    void OnDownloadImage(Texture2D tex)
    {
        latestDownloadedTex = tex;
        if (tex != null)
        {
            failedAttempts = 0;
        }
        if (DownoadImage(ref bg, data.bgUrl)) return;
        if (DownoadImage(ref frameBg, data.frameBgUrl)) return;
        if (DownoadImage(ref frame, data.frameUrl)) return;
        if (DownoadImage(ref betLinesImage, data.betLinesImageUrl)) return;
        for (int i = 0; i < cards.Length; i++)
        {
            if (DownoadImage(ref cards[i], data.cardsUrl[i])) return;
        }
        for (int i = 0; i < cardsAnimSheet.Length; i++)
        {
            if (DownoadImage(ref cardsAnimSheet[i], data.cardsAnimSheetUrl[i])) return;
        }
        for (int i = 0; i < blurredRows.Length; i++)
        {
            if (DownoadImage(ref blurredRows[i], data.blurredRowsUrl[i])) return;
        }
        // Special cards are fetched only when their card URL is set, and each of them also fetches
        // its anim sheet. Each slot downloads on its own, even when URLs repeat.
        if (!string.IsNullOrEmpty(data.jackpotCardUrl))
        {
            if (DownoadImage(ref jackpotCard, data.jackpotCardUrl)) return;
            if (DownoadImage(ref jackpotCardAnimSheet, data.jackpotCardAnimSheetUrl)) return;
        }
        if (!string.IsNullOrEmpty(data.scatterCardUrl))
        {
            if (DownoadImage(ref scatterCard, data.scatterCardUrl)) return;
            if (DownoadImage(ref scatterCardAnimSheet, data.scatterCardAnimSheetUrl)) return;
        }
        if (!string.IsNullOrEmpty(data.bonusCardUrl))
        {
            if (DownoadImage(ref bonusCard, data.bonusCardUrl)) return;
            if (DownoadImage(ref bonusCardAnimSheet, data.bonusCardAnimSheetUrl)) return;
        }
        if (!string.IsNullOrEmpty(data.wildCardUrl))
        {
            if (DownoadImage(ref wildCard, data.wildCardUrl)) return;
            if (DownoadImage(ref wildCardAnimSheet, data.wildCardAnimSheetUrl)) return;
        }

        Debug.Log("Oyoyoo!" +(Ended == null));
        // Reached only when every slot visited above already holds a texture.
        if (Ended != null) Ended(true);
    }
    void OnDownloadImageFail(string error)
    {
        failedAttempts++;
        // The sixth failure in a row ends the chain with false; earlier failures retry.
        if (failedAttempts > 5)
        {
            Debug.Log("Fuck It!");
            if (Ended != null) Ended(false);
        }
        else
        {
            // With no pending texture, the walk reaches the same empty slot again and restarts its
            // download.
            OnDownloadImage(null);
        }
    }

}
