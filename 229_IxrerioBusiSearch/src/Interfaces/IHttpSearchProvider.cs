/*
 * Extends the search provider contract with four events: a communication error, a search error and
 * two parameterless Action events.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;

    using Core.Interface.ITables;

    using SearchCore;

    public interface IHttpSearchProvider : ISearchProvider, IDisposable
    {
        event CommunicationErrorHandler CommunicationError;
        event Action BeforeSearch;
        event Action AfterSearch;
        event SearchErrorDelegate SearchError;
    }
}
