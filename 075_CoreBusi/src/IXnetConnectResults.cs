// Written from its callers: the results of an XactNet connection, as Ixrerio.Busi.EDPL (077) holds them and
// Ixrerio.Busi.DataTransfer's XnetConnectResults (078) implements them, both naming it from Core.Busi.XactNet;
// the members are those of the copy in 133's VelmeRo.cs (namespace Core.Busi.VelmeRo), which 077 cannot reach.
namespace Core.Busi.XactNet
{
    /// <summary>
    /// The results of an XN connection.
    /// </summary>
    public interface IXnetConnectResults
    {
        /// <summary>
        /// Whether the application is shutting down.
        /// </summary>
        bool ShuttingDown { get; }
    }
}
