using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
	/// <summary>
	/// Collection of usable assembly types.  Moved out of CSharedMethodData in TradeStation3.
	/// Main reason was gralith types (string to id), not used anywhere in PL in previous version except in
	/// CSharedMethodData, serverside.  Not injected in PLConst since CSharedMethodData uses this,
	/// and is serverside but not in PL.  Will have to rethink this strat if this is used past legacy
	/// wrapper, need to rely on some sort of 3rd party global source.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AsmType
	{
		// assembly type, string of equip/labor/ etc
		private string _type;

		/// <summary>
		/// Assembly types, No int values, below is the string version.
		/// </summary>
    	public string Type
		{
			// Free text with no check against PLConst values.
			get { return _type; }
            set { _type                 = value; }
		}

        /// <summary>
        /// Constructor for asmType.
        /// </summary>
        /// <param name="type">type id.</param>
        public AsmType( string type )
		{
			_type                       = type;
		}
	}
}
