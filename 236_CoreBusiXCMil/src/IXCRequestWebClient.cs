using System;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Jalterel.Core.Project;

namespace Core.Busi.XCMil
{
    /// <summary>
    /// Async access to the integrated search documents. Each result comes through the callback with
    /// a success flag. On failure the callback still gets an empty document or domain set rather
    /// than null, so callers should check the flag before using its contents.
    /// </summary>
    public interface IXCRequestWebClient
    {
        /// <summary>
        /// Gets integrated search mapping doc from the Xactcontents servers for the given country
        /// </summary>
        /// <param name="country">Country you wish to retrieve the mapping doc for</param>
        /// <param name="coreState">CoreState in use. Will be used for getting the Xactcontents query host.</param>
        /// <param name="callback">Asynchronous callback with the result of the web request</param>
        void GetIntegratedSearchMap(CountryType country, ICoreState coreState, Action<bool, IntegratedSearchMappingMappingDoc> callback);

        /// <summary>
        /// Gets a set of integrated search domains from the Xactcontents servers for the given siteName
        /// </summary>
        /// <param name="coreState">CoreState in use. Will be used for getting the Xactcontents query host.</param>
        /// <param name="siteName">The site name</param>
        /// <param name="callback">Asynchronous callback with the result of the web request</param>
        void GetIntegratedSearchDomains(ICoreState coreState, string siteName, Action<bool, IntegratedSearchDomains> callback);
    }
}
