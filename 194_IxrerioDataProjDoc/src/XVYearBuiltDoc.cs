/*
 * Wraps one XV_YEAR_BUILT element with two integer attributes, a year and a percent.
 * XVYearBuiltsDoc keeps these elements ordered by year.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc 
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVYearBuiltDoc : XactDoc
	{
		public XVYearBuiltDoc() : base(XVYearBuiltDoc.TAG_NAME) { } 
		public XVYearBuiltDoc(XVYearBuiltDoc peer) : base(peer) { }
		public XVYearBuiltDoc(XactDoc parent) : base(parent, XVYearBuiltDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVYearBuiltDoc.TAG_NAME; } }

		public void Assign( XVYearBuiltDoc peer )
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Backed by the attribute "year", not "yearBuilt".
		/// </summary>
		public Int32 YearBuilt { get { return ReadInt(ATTR_YEAR_BUILT); } set { Write(ATTR_YEAR_BUILT, value); } }
		public Int32 Percent { get { return ReadInt(ATTR_PERCENT); } set { Write(ATTR_PERCENT, value); } }

		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_YEAR_BUILT" );
		private static readonly XMLTag ATTR_YEAR_BUILT = XMLTagStrings.GetTag("year");
		private static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag("percent");
		#endregion
	}
}
