/*
 * Builds a recycle bin from core tables and a delegate that yields an impersonation context
 * whenever invoked.
 */
using System;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
    public interface IRecycleBinFactory
    {
        IRecycleBin CreateRecycleBin([NotNull] Func<ImpersonationContext> impersonation, ICoreTables coreTables);
    }
}
