// Stand-in for the device's location service (Input.location), whose position the operator sets, and the texture
// pixels the game writes.
using System;

namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude, altitude, horizontalAccuracy, verticalAccuracy;
        public double timestamp;
    }

    /// <summary>Enabled once the operator gave a position (the host's `location` command); it runs as soon as started.</summary>
    public class LocationService
    {
        LocationInfo? position;
        public bool isEnabledByUser => position != null;
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData => status == LocationServiceStatus.Running ? position.Value : new LocationInfo();

        public void Start(float desiredAccuracyInMeters = 10f, float updateDistanceInMeters = 10f) =>
            status = position != null ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
        public void Stop() => status = LocationServiceStatus.Stopped;

        /// <summary>The position the device reports from now on; NaN turns the service off.</summary>
        public void Set(float latitude, float longitude)
        {
            position = float.IsNaN(latitude) ? (LocationInfo?)null : new LocationInfo
            {
                latitude = latitude, longitude = longitude, horizontalAccuracy = 10f,
                timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0
            };
            status = LocationServiceStatus.Stopped;
        }
    }

    public static partial class Input
    {
        public static readonly LocationService location = new LocationService();
    }

    public partial class Texture2D
    {
        public Color[] pixels;
        public void SetPixel(int x, int y, Color color)
        {
            pixels = pixels ?? new Color[width * height];
            pixels[y * width + x] = color;
        }
        public void Apply() { }
    }
}
