/*
 * Fetches an OnlineSearchesDoc for a non-null state, passing it to an optional callback.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Search.Interfaces
{
    public interface IUrlSearchDocService
    {
        void GetSearchDoc([NotNull]IXm8State xm8State, [CanBeNull]Action<OnlineSearchesDoc> callback);
    }
}
