/*
 * Holds a fixed application number, server address and optional proxy, set once by either
 * constructor and read-only afterwards.
 */
using System;
using System.Net;

namespace Fendanex.Services
{
    public class SimpleContextConfiguration: IContextConfiguration
    {
        public int Application { get; private set; }
        
        public Uri ServerUrl { get; private set; }
        
        public IWebProxy Proxy { get; private set; }
        
        public SimpleContextConfiguration(int application, Uri serverUrl, IWebProxy proxy = null)
        {
            Application = application;
            ServerUrl = serverUrl;
            Proxy = proxy;
        }

        /// <summary>
        /// The string goes through new Uri, which throws on a null or malformed address before the
        /// main constructor runs.
        /// </summary>
        public SimpleContextConfiguration(int application, string serverUrl, IWebProxy proxy = null)
            : this(application, new Uri(serverUrl), proxy)
        {
        }
    }
}
