/*
 * Read-only report of one ad adapter's initialization state, description and latency, set only
 * through the internal constructor.
 */
namespace GoogleMobileAds.Api
{
    public class AdapterStatus
    {
        internal AdapterStatus(AdapterState state, string description, int latency)
        {
            InitializationState = state;
            Description = description;
            Latency = latency;
        }

        public AdapterState InitializationState { get; private set; }

        public string Description { get; private set; }

        public int Latency { get; private set; }
    }
}
