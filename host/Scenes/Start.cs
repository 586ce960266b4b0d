// Scene file of the start: Splash.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Builds the Splash scene on a single canvas. It adds a Splash component and two hidden popups
    /// whose buttons call Splash methods, plus a hidden loader, and sets all three on the component
    /// by field name. It then adds one of two splash loaders depending on the host options.
    /// </summary>
    [Scene("Splash")]
    static void SplashScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        Splash splash = Add<Splash>("Splash", canvas);
        GameObject update = Obj("UpdateRequiredPopup", canvas, false);
        Label("Message", update, "A new version is available");
        Btn("Download", update, splash.Download);
        Btn("Quit", update, splash.Quit);
        GameObject noInternet = Obj("NoInternetPopup", canvas, false);
        Label("Message", noInternet, "No internet connection");
        // Retry wraps CheckForUpdates(true) in a lambda so it fits the same callback shape as the
        // method groups given to the other buttons.
        Btn("Retry", noInternet, () => splash.CheckForUpdates(true));
        Btn("Quit", noInternet, splash.Quit);
        GameObject loader = Obj("Loader", canvas, false);
        Set(splash, "updateRequiredPopup", update);
        Set(splash, "noInternetPopup", noInternet);
        Set(splash, "LoaderObject", loader);
        Set(splash, "Loaderstatus", Label("Status", loader));
        // With the "blackjack" option only the Blackjack splash is added; otherwise a splashLoader
        // is added and its Slidervalue gets a new Slider on the same canvas.
        if (options.Contains("blackjack")) Add<Blackjack_Splash>("BlackjackSplash", canvas);
        else Add<splashLoader>("SplashLoader", canvas).Slidervalue = Add<Slider>("Slider", canvas);
    }
}
