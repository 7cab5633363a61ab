/*
 * Wraps the UI_LAYOUT element, which stores as attributes the writer window's placement, two
 * selected page numbers and four visibility flags for the tool bar, status bar, palette and sketch
 * tools.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc 
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVUIDoc : XactDoc
	{
		public XVUIDoc() : base(XVUIDoc.TAG_NAME) { } 
		public XVUIDoc(XVUIDoc peer) : base(peer) { }
		public XVUIDoc(XactDoc parent) : base(parent, XVUIDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVUIDoc.TAG_NAME; } }

		/// <summary>
		/// The typed signature limits the peer to another XVUIDoc; the base Assign does the
		/// copying.
		/// </summary>
		public void Assign( XVUIDoc peer )
		{
			base.Assign(peer);
		}

		/// <summary>
		/// A structured value read through its own ReadWindowInfo helper rather than a primitive
		/// reader.
		/// </summary>
		public WindowInfo WriterWinInfo { get { return ReadWindowInfo(ATTR_WRITER_WIN); } set { Write(ATTR_WRITER_WIN, value); } }
		public Int32 AdmPage { get { return ReadInt(ATTR_ADM_PAGE); } set { Write(ATTR_ADM_PAGE, value); } }
		/// <summary>
		/// Backed by the attribute "prmPage", so the property name and the stored name differ.
		/// </summary>
		public Int32 ParamPage { get { return ReadInt(ATTR_PRM_PAGE); } set { Write(ATTR_PRM_PAGE, value); } }
		public Boolean IsToolBarOn { get { return ReadBool(ATTR_TOOL_BAR); } set { Write(ATTR_TOOL_BAR, value); } }
		public Boolean IsStatusBarOn { get { return ReadBool(ATTR_STATUS_BAR); } set { Write(ATTR_STATUS_BAR, value); } }
		public Boolean IsPaletteOn { get { return ReadBool(ATTR_PALETTE); } set { Write(ATTR_PALETTE, value); } }
		public Boolean IsSketchToolsOn { get { return ReadBool(ATTR_SKETCH_TOOLS); } set { Write(ATTR_SKETCH_TOOLS, value); } }

		#region Private Data
		/// <summary>
		/// The element name does not follow the XV_ prefix used by the other classes here.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "UI_LAYOUT" );

		private static readonly XMLTag ATTR_WRITER_WIN = XMLTagStrings.GetTag( "writerWinInfo" );
		private static readonly XMLTag ATTR_ADM_PAGE = XMLTagStrings.GetTag( "admPage" );
		private static readonly XMLTag ATTR_PRM_PAGE = XMLTagStrings.GetTag( "prmPage" );
		private static readonly XMLTag ATTR_TOOL_BAR = XMLTagStrings.GetTag( "toolBar" );
		private static readonly XMLTag ATTR_STATUS_BAR = XMLTagStrings.GetTag( "statusBar" );
		private static readonly XMLTag ATTR_PALETTE = XMLTagStrings.GetTag( "palette" );
		private static readonly XMLTag ATTR_SKETCH_TOOLS = XMLTagStrings.GetTag( "sketchTools" );
		#endregion
	}
}
