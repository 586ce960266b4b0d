// Stand-in for the device's location service (Input.location): it reports the position the operator set, at once.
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
        public bool isEnabledByUser = true;
        public LocationServiceStatus status = LocationServiceStatus.Stopped;
        public LocationInfo lastData;
        public void Start() { status = LocationServiceStatus.Running; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static partial class Input
    {
        public static readonly LocationService location = new LocationService();
    }
}
