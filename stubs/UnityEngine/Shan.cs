// Engine stand-in: the device's vibration (Handheld), which the Shan table uses; it counts the vibrations.
namespace UnityEngine
{
    public static partial class Handheld
    {
        public static int vibrations;
        public static void Vibrate() => vibrations++;
    }
}
