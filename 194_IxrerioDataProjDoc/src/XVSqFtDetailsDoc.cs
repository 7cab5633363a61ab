/*
 * Container element XV_SQ_FT_DETAILS for XVSqFtDetailDoc children. The generic base supplies the
 * list handling; this class adds one boolean attribute.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public class XVSqFtDetailsDoc : XactDocContainer<XVSqFtDetailDoc>
	{
		public XVSqFtDetailsDoc() : base(XVSqFtDetailsDoc.TAG_NAME) { } 
		public XVSqFtDetailsDoc(XactDocContainer<XVSqFtDetailDoc> peer) : base(peer) { }
		public XVSqFtDetailsDoc(XactDoc parent) : base(parent, XVSqFtDetailsDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVSqFtDetailsDoc.TAG_NAME; } }
		/// <summary>
		/// Stored on the container itself. Nothing in this class sets it when children change, so
		/// callers must write it.
		/// </summary>
		public Boolean SquareFootageDetailsChanged 
		  { get { return ReadBool(ATTR_SQUARE_FOOTAGE_DETAILS_CHANGED); } 
		    set { Write(ATTR_SQUARE_FOOTAGE_DETAILS_CHANGED, value); } }

		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_SQ_FT_DETAILS" );
		
		private static readonly XMLTag ATTR_SQUARE_FOOTAGE_DETAILS_CHANGED = XMLTagStrings.GetTag("squareFootageDetailsChanged");
		#endregion
	}
}
