// Stand-in for the ConsoliAds SDK's network base (ConsoliDLL): the SDK sets each network's type.
namespace ConsoliDLL
{
    public enum AdNetworkType { None, AdColony }

    public abstract class AdNetwork
    {
        public AdNetworkType type;

        public virtual void initialize(string gameObjectName, string uniqueDeviceID) { }
    }
}
