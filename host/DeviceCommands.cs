// The operator's commands to the device stand-ins: the sign-in account, the location, a key press.
using System;
using System.Globalization;
using Facebook.Unity;
using UnityEngine;

public static partial class Host
{
    /// <summary>signin ID FIRST LAST EMAIL: the account the sign-in stand-in signs in as.</summary>
    [Command("signin")]
    static void SignIn(string args)
    {
        string[] p = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length != 4) throw new ArgumentException("signin ID FIRST LAST EMAIL");
        FB.SignInAs(p[0], p[1], p[2], p[3]);
    }

    /// <summary>location LAT LON: the position the device's location service reports.</summary>
    [Command("location")]
    static void Location(string args)
    {
        var (lat, lon) = Split(args);
        Input.location.Set(float.Parse(lat, CultureInfo.InvariantCulture), float.Parse(lon, CultureInfo.InvariantCulture));
    }

    /// <summary>key NAME: the key is down for the next frame.</summary>
    [Command("key")]
    static void Key(string name)
    {
        KeyCode key = Enum.Parse<KeyCode>(name, true);
        Input.keysDown.Add(key);
        Player.After(0f, () => Input.keysDown.Remove(key));
    }
}
