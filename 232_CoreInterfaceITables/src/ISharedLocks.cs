/*
 * Extends ILocks with one query that takes a user name and returns Boolean plus
 * SharedLocksSelectionItem entries.
 */
using System;
using System.Collections.Generic;
using Core.Data.Enums;

using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [VersionInfo("01.00.00")]
    public interface ISharedLocks : ILocks
    {
        Boolean GetProductsAndMachinesUserLoggedInto(String user, out List<SharedLocksSelectionItem> items);
    }
}
