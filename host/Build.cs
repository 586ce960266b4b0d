// The host's part of the scene files: small helpers that make the objects a scene holds.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>A new object under parent (a root when parent is null).</summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>A new object under parent holding a component T.</summary>
    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static InputField Field(string name, GameObject parent)
    {
        InputField f = Add<InputField>(name, parent);
        f.textComponent = Label("Text", f.gameObject);
        return f;
    }

    /// <summary>A blank sprite with a name (art is blank).</summary>
    public static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>An image, with a blank sprite of that name if one is given.</summary>
    public static Image Pic(string name, GameObject parent, string sprite = null, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        if (sprite != null) image.sprite = Art(sprite);
        return image;
    }

    /// <summary>An object with an Image that takes clicks through the script T, as the scene's chips and buttons do.</summary>
    /// <summary>An image that takes clicks through the component T.</summary>
    public static T Tap<T>(string name, GameObject parent, string sprite = null, bool active = true) where T : Component
    {
        Image image = Pic(name, parent, sprite, active);
        return image.gameObject.AddComponent<T>();
    }

    /// <summary>A button with a label, joined to the action as the scene joins it.</summary>
    public static Button Btn(string name, GameObject parent, Action onClick = null, bool active = true)
    {
        Button b = Add<Button>(name, parent, active);
        b.targetGraphic = b.gameObject.AddComponent<Image>();
        Label("Text", b.gameObject, name);
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    /// <summary>Sets a private serialized field, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        var f = target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        if (f == null) throw new MissingFieldException(target.GetType().Name, field);
        f.SetValue(target, value);
    }

    const string sounds = "win generic-click cardDeal bet Bet carddeal card_delt BtnClick cardsound clear clearall double hit lose nomorebets placeyourbets query rebetdeal split stand you_lose you_win";

    /// <summary>The overlays every scene holds: the loading indicator, the popup and the toast.</summary>
    public static void Common(GameObject canvas)
    {
        if (AudioPlayer.instance == null)
        {
            AudioPlayer audio = Add<AudioPlayer>("AudioPlayer");
            audio.musicSource = Add<AudioSource>("Music", audio.gameObject);
            foreach (string key in sounds.Split(' ')) Add<AudioSource>(key, audio.gameObject);
        }
        LoadingIndicator loading = Add<LoadingIndicator>("Loading", canvas);
        loading.overlay = Obj("Overlay", loading.gameObject, false);
        loading.messageText = Label("Message", loading.overlay);

        Popup popup = Add<Popup>("Popup", canvas);
        popup.titleText = Label("Title", popup.gameObject);
        popup.messageText = Label("Message", popup.gameObject);
        popup.button1 = Btn("Button1", popup.gameObject);
        popup.button2 = Btn("Button2", popup.gameObject);

        Toast toast = Add<Toast>("Toast", canvas);
        toast.messageText = Label("Message", toast.gameObject);
    }
}
