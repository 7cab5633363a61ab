/*
 * Declares a shared table of profile records keyed by an integer id, with existence checks, a bulk
 * read into SharedRecs, add-or-update, update and delete.
 */
using System;
using Core.Data;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [VersionInfo("01.01.00")]
    public interface ISharedProfile : ISharedTable
    {
        Boolean Exists(Int32 id);
        Boolean GetRecs(out SharedRecs recs);
        Boolean AddOrUpdate(Boolean? exists, SharedProfileRecord record);
        Boolean Update(Int32 id, SharedProfileRecord record);
        Boolean Delete(Int32 id);
    }
}
