// Stand-in for the device's location service (Input.location): off until a position is set; then it reports that position.
// Issue 3 owns the location stand-in; this minimal one only lets GameHandlers (and so the BlackJack files) compile.
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude, altitude, horizontalAccuracy;
        public double timestamp;
    }

    public class LocationService
    {
        public bool isEnabledByUser;
        public LocationServiceStatus status;
        public LocationInfo lastData;
        public void Start() { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static partial class Input
    {
        public static readonly LocationService location = new LocationService();
    }
}
