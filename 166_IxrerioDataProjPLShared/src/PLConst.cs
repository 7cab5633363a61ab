using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared
{
    /// <summary>
    /// Common constant to be used across PL
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
// ReSharper disable once InconsistentNaming
    public class PLConst
    {
        // Generic constants
        /// <summary>
        /// Default indicator position in Lists
        /// </summary>
        public const int DEF_IDX                            = 0;

        /// <summary>
        /// Name Separator
        /// </summary>
        public const string NAME_SEP                        = " - ";
         
        /// <summary>
        /// Default Separator
        /// </summary>
        public const string DEF_SEP                         = NAME_SEP;

        /// <summary>
        /// NONE String
        /// </summary>
        public static string NONE_STR
        {
            // Localised text, so it is read on each call rather than kept in a constant.
            get { return RS.PL_CONTROLS_NONE; }
        }

        /// <summary>
        /// DEFAULT string
        /// </summary>
        public static string Def
        {
            // The separator is appended, so callers get e.g. the default label followed by " - "
            // ready for a name.
            get { return RS.PL_CONST_DEF + NAME_SEP; }
        }

        /// <summary>
        /// Empty Cell display string
        /// </summary>
        public const string EMPTY_CELL_STR					= "--";

        // Assembly specific constants
        /// <summary>
        /// Equipment assemblies generically stored in DB
        /// </summary>
        public const string EQU_ASM_DB_VAL                  = "EQU";
        /// <summary>
        /// Labor assemblies generically stored in DB
        /// </summary>
        public const string LAB_ASM_DB_VAL                  = "RLB";
        /// <summary>
        /// Material assmeblies generically stored in DB
        /// </summary>
        public const string MAT_ASM_DB_VAL                  = "MAT";

        /// <summary>
        /// Assembly Type List
        ///     Equipment
        ///     Labor
        ///     Material
        /// </summary>
        public DbUIList AsmTypeList = new DbUIList( new DbUI [] {
                new DbUI( EQU_ASM_DB_VAL, RS.PL_CONST_EQU ),
                new DbUI( LAB_ASM_DB_VAL, RS.PL_CONST_LAB ),
                new DbUI( MAT_ASM_DB_VAL, RS.PL_CONST_MAT )
            } );


    }
}
