/*
 * Gives this device's IPv4 address and Unity device type as text, read afresh on each access.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// What the server is told about this device.
public static class DeviceDetails
{
    public static string DeviceIP
    {
        get
        {
            // Without any IPv4 address, the loopback address is returned.
            IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return address != null ? address.ToString() : "127.0.0.1";
        }
    }

    public static string DeviceType
    {
        get { return SystemInfo.deviceType.ToString(); }
    }
}
