// Stand-in for the mobile ads SDK: ads load on the next frame and report what was shown; nothing is served.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdapterState { NotReady, Ready }
    public enum AdPosition { Top, Bottom, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        /// <summary>What the ads did, in order ("banner loaded", "interstitial shown", ...).</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>How many of the next loads fail; only a test sets it.</summary>
        public static int failNextLoads;
        public static string appId;
        public static void Initialize(string id) { appId = id; }
        internal static void Note(string what) { log.Add(what); Console.WriteLine("ads: " + what); }
    }

    public abstract class Ad
    {
        readonly string kind;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected Ad(string kind) { this.kind = kind; }
        public void LoadAd(AdRequest request)
        {
            bool fail = MobileAds.failNextLoads > 0;
            if (fail) MobileAds.failNextLoads--;
            Player.After(0f, () =>
            {
                if (destroyed) return;
                MobileAds.Note(kind + (fail ? " failed to load" : " loaded"));
                loaded = !fail;
                if (fail) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                else OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }
        public bool IsLoaded() => loaded && !destroyed;
        /// <summary>A shown interstitial is used up; a banner stays loaded.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;
            MobileAds.Note(kind + " shown");
            if (this is InterstitialAd) loaded = false;
        }
        public void Destroy() { destroyed = true; loaded = false; MobileAds.Note(kind + " destroyed"); }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner") { }
        public void Hide() => MobileAds.Note("banner hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { }
    }
}
