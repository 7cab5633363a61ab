/*
 * Declares the per-instance program-update table, holding ProgramUpdatesDoc documents keyed by a
 * ProgramUpdateTypeEnum and an integer id. It offers existence, get, add, update, delete and
 * per-type selection items.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IProgramUpdate : ICoreInstanceTable
    {
        bool Exists(ProgramUpdateTypeEnum type, int id);

        bool Get(ProgramUpdateTypeEnum type, int id, out ProgramUpdatesDoc doc);

        bool Add(ProgramUpdateTypeEnum type, int id, ProgramUpdatesDoc doc);

        bool Update(ProgramUpdateTypeEnum type, int id, ProgramUpdatesDoc doc);

        bool Delete(ProgramUpdateTypeEnum type, int id);

        List<ProgramUpdateSelectionItem> GetSelectionItems(ProgramUpdateTypeEnum type);
    }
}
