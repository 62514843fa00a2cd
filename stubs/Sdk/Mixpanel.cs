// Stand-in for the Mixpanel analytics SDK (not its code): no event leaves the machine; each one is
// written to the log.
namespace mixpanel
{
    public static class Mixpanel
    {
        public static void Track(string eventName) { UnityEngine.Debug.Log("[analytics] " + eventName); }
    }
}
