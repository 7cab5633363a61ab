/*
 * Declares a comparable instance key for price lists that exposes a name and a culture.
 */
using System;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{

    public interface IPriceListKey :
        IInstanceKey,
        IComparable
    {
        #region Properties

        string Name { get; }
        string Culture { get; }

        #endregion
    }
}
