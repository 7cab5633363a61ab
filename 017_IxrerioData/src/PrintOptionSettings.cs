using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Jalterel.Core.Project;
using LetterHeadEnum = Core.Data.LetterHeadEnum;

namespace Ixrerio.Data
{
	/// <summary>
	/// The print settings a project or the last-used settings keep (written from their callers: LastUsedDoc,
	/// ProjectSetting, WorkOrderPrintOptionsDoc, the print screens and reports). The scalar settings are
	/// attributes; each child PRINTOPT names, by its Desc, a report section the user left unchecked.
	/// The element and attribute names are not in the tree; these follow the other option documents' style.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PrintOptionSettings : XactDocContainer<PrintOptionSelection>, IPrintOptionSettings
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PRINTOPTS");
		private static readonly XMLTag ATTR_PAPER_TYPE = XMLTagStrings.GetTag("paperType");
		private static readonly XMLTag ATTR_REPORT_NAME = XMLTagStrings.GetTag("reportName");
		private static readonly XMLTag ATTR_LANDSCAPE = XMLTagStrings.GetTag("landscape");
		private static readonly XMLTag ATTR_EXCLUDE_LI_NOTE = XMLTagStrings.GetTag("excludeLINote");
		private static readonly XMLTag ATTR_EXCLUDE_INTERNAL_NOTES = XMLTagStrings.GetTag("excludeInternalNotes");
		private static readonly XMLTag ATTR_PRINT_CULTURE = XMLTagStrings.GetTag("printCulture");
		private static readonly XMLTag ATTR_EXCLUDE_LINE_NUMBERS = XMLTagStrings.GetTag("excludeLineNumbers");
		private static readonly XMLTag ATTR_INCLUDE_TOC = XMLTagStrings.GetTag("includeTOC");
		private static readonly XMLTag ATTR_PT_INCLUDE_LI_NOTES = XMLTagStrings.GetTag("ptIncludeLINotes");
		private static readonly XMLTag ATTR_PT_INCLUDE_SYSTEM_NOTES = XMLTagStrings.GetTag("ptIncludeSystemNotes");
		private static readonly XMLTag ATTR_PT_INCLUDE_INTERNAL_NOTES = XMLTagStrings.GetTag("ptIncludeInternalNotes");
		private static readonly XMLTag ATTR_PT_INCLUDE_LINE_NUMBERS = XMLTagStrings.GetTag("ptIncludeLineNumbers");
		private static readonly XMLTag ATTR_SPLIT_RR_ITEMS = XMLTagStrings.GetTag("splitRRItems");
		private static readonly XMLTag ATTR_USE_FULL_FILTER = XMLTagStrings.GetTag("useFullFilter");

		private XactDocList<IPrintOptionSelection, PrintOptionSelection> _items;

		public PrintOptionSettings() : base(TAG_ID) { }

		public PrintOptionSettings([NotNull] PrintOptionSettings peer) : base(peer) { }

		public PrintOptionSettings([NotNull] XactDoc parent) : base(parent, TAG_ID) { }

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public LetterHeadEnum PaperTypeSetting
		{
			get { return (LetterHeadEnum)ReadInt(ATTR_PAPER_TYPE); }
			set { Write(ATTR_PAPER_TYPE, (int)value); }
		}

		public string ReportName
		{
			get { return ReadString(ATTR_REPORT_NAME); }
			set { Write(ATTR_REPORT_NAME, value); }
		}

		/// <summary>True prints in landscape.</summary>
		public bool ReportOrientation
		{
			get { return ReadBool(ATTR_LANDSCAPE); }
			set { Write(ATTR_LANDSCAPE, value); }
		}

		public bool ExcludeLineItemNote
		{
			get { return ReadBool(ATTR_EXCLUDE_LI_NOTE); }
			set { Write(ATTR_EXCLUDE_LI_NOTE, value); }
		}

		public bool ExcludeInternalNotes
		{
			get { return ReadBool(ATTR_EXCLUDE_INTERNAL_NOTES); }
			set { Write(ATTR_EXCLUDE_INTERNAL_NOTES, value); }
		}

		/// <summary>Empty when the report prints in the estimate's own culture.</summary>
		public string PrintCulture
		{
			get { return ReadString(ATTR_PRINT_CULTURE); }
			set { Write(ATTR_PRINT_CULTURE, value); }
		}

		public bool ExcludeLineNumbers
		{
			get { return ReadBool(ATTR_EXCLUDE_LINE_NUMBERS); }
			set { Write(ATTR_EXCLUDE_LINE_NUMBERS, value); }
		}

		public bool IncludeTOC
		{
			get { return ReadBool(ATTR_INCLUDE_TOC); }
			set { Write(ATTR_INCLUDE_TOC, value); }
		}

		public bool PTIncludeLINotes
		{
			get { return ReadBool(ATTR_PT_INCLUDE_LI_NOTES); }
			set { Write(ATTR_PT_INCLUDE_LI_NOTES, value); }
		}

		public bool PTIncludeSystemNotes
		{
			get { return ReadBool(ATTR_PT_INCLUDE_SYSTEM_NOTES); }
			set { Write(ATTR_PT_INCLUDE_SYSTEM_NOTES, value); }
		}

		public bool PTIncludeInternalNotes
		{
			get { return ReadBool(ATTR_PT_INCLUDE_INTERNAL_NOTES); }
			set { Write(ATTR_PT_INCLUDE_INTERNAL_NOTES, value); }
		}

		public bool PTIncludeLineNumbers
		{
			get { return ReadBool(ATTR_PT_INCLUDE_LINE_NUMBERS); }
			set { Write(ATTR_PT_INCLUDE_LINE_NUMBERS, value); }
		}

		public bool SplitRemoveAndReplaceItems
		{
			get { return ReadBool(ATTR_SPLIT_RR_ITEMS); }
			set { Write(ATTR_SPLIT_RR_ITEMS, value); }
		}

		public bool UseFullFilter
		{
			get { return ReadBool(ATTR_USE_FULL_FILTER); }
			set { Write(ATTR_USE_FULL_FILTER, value); }
		}

		Jalterel.Core.Project.LetterHeadEnum IPrintOptionSettings.PaperTypeSetting
		{
			get { return (Jalterel.Core.Project.LetterHeadEnum)PaperTypeSetting; }
			set { PaperTypeSetting = (LetterHeadEnum)value; }
		}

		/// <summary>A live list over the PRINTOPT children.</summary>
		public IList<IPrintOptionSelection> Items
		{
			get { return _items ?? (_items = new XactDocList<IPrintOptionSelection, PrintOptionSelection>(this)); }
		}

		/// <summary>An unattached selection; add it to Items to keep it.</summary>
		public IPrintOptionSelection CreateItem()
		{
			return new PrintOptionSelection();
		}

		protected override void DestroySubElements()
		{
			_items = null;
		}
	}

	/// <summary>One report section, named by Desc, that the user left unchecked (a PRINTOPT element).</summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PrintOptionSelection : XactDocContained, IPrintOptionSelection
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PRINTOPT");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

		public PrintOptionSelection() : base(TAG_ID) { }

		public PrintOptionSelection([NotNull] PrintOptionSelection peer) : base(peer) { }

		/// <summary>Display texts of the options the print tab lists beside the report's sections.</summary>
		public DbUIList PrintOptionList = new DbUIList(new[]
		{
			new DbUI("Images", Ixrerio.Data.Res.RS.IMAGES),
			new DbUI("Sketch", Ixrerio.Data.Res.RS.SKETCH),
		});

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public string Desc
		{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
	}
}
