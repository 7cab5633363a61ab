// XssCacheFactory: the process's IXssCacheFactory. The tree lacks the class; written from its caller
// (Ixrerio.Busi.EstimateData's EstData.MakeXSSCache asks Current for a new cache). Unless a host sets another,
// Current is the desktop client's factory, which makes XssClientCache caches.
namespace Ixrerio.Busi.XssCache
{
    public static class XssCacheFactory
    {
        public static IXssCacheFactory Current { get; set; } = new ClientCacheFactory();

        private sealed class ClientCacheFactory : IXssCacheFactory
        {
            public IXssCache CreateXssCache()
            {
                return new XssClientCache();
            }

            public bool IsServer()
            {
                return false;
            }

            public string KeyCodeOverride()
            {
                return null;
            }
        }
    }
}
