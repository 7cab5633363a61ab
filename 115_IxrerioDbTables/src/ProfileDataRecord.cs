/*
 * Plain data holder pairing a profile data type with profile, code and description strings and an
 * XactDoc payload.
 */
using System;
using Core.Sys;
using Core.Interface.IDatabase;
using Core.Db.Database;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.Db.Tables
{
    internal class ProfileDataRecord
    {
        internal ProfileDataType Type;
        internal string Profile;
        internal string Code;
        internal string Desc;
        internal XactDoc Data;
    }
}
