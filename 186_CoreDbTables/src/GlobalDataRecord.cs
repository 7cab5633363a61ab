/*
 * Holds one global data entry as plain fields: its type, code, description and attached document.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Core.Db.Database;

namespace Core.Db.Tables
{
    internal class GlobalDataRecord
    {

        internal GlobalDataType Type;
        internal string Code;
        internal string Desc;
        internal XactDoc Data;
    }

}
