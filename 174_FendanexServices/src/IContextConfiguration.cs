/*
 * Settings a service context reads: application number, server address, proxy.
 */
using System;
using System.Net;

namespace Fendanex.Services
{
    public interface IContextConfiguration
    {
        int Application { get; }
        
        Uri ServerUrl { get; }

        IWebProxy Proxy { get; }
    }
}
