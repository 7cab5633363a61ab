/*
 * Factory contract that creates IXssCache instances and reports server status and key-code
 * override.
 */
namespace Ixrerio.Busi.XssCache
{
    public interface IXssCacheFactory
    {
        IXssCache CreateXssCache();

        bool IsServer();

        string KeyCodeOverride();
    }
}
