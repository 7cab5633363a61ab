namespace Core.Sys
{
    /// <summary>
    /// Option of how to connect to proxy server
    /// </summary>
    public enum ProxyServerOption { No, Yes, YesAuthRequired }

    /// <summary>
    /// Proxy server handler delegate
    /// </summary>
    /// <param name="args">a <see cref="ProxyServerEventArgs"/> with needed data</param>
    public delegate void ProxyServerCredentialsHandler(ProxyServerEventArgs args);

    /// <summary>
    /// Proxy server option handler delegate
    /// </summary>
    /// <returns>A <see cref="ProxyServerOption"/> </returns>
    public delegate ProxyServerOption ProxyServerOptionHandler();
}
