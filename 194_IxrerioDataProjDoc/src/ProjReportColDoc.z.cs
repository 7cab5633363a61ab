/*
 * Wraps one REPORT_COL element of an XML-backed document: each property reads or writes one
 * attribute through the XactDoc base, and the report bytes are kept as an attachment. A report is
 * stored with SetReport, which writes the bytes together with a file extension, and can later be
 * written to disk with SaveExtFile. The numeric ReportID is layered on the string attribute
 * ReportIDString, and ProjReportColsDoc uses it to find, update and prune entries.
 */
using System;
using System.Data;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summary description for ProjReportColDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ProjReportColDoc : XactDoc
	{
		public ProjReportColDoc () : base (TAG_NAME){}
		public ProjReportColDoc (ProjReportColDoc peer) : base (peer) {}
		/// <summary>
		/// Creates the element under the given parent with the REPORT_COL tag, while the peer
		/// constructor builds a wrapper from another instance through the base.
		/// </summary>
		public ProjReportColDoc (XactDoc parent) : base (parent, TAG_NAME){}
		
		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Name 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_NAME); } 
			set { Write (ATTR_NAME, value); } 
		} 
	
		public string Extension 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_EXTENSION); } 
			set { Write (ATTR_EXTENSION, value); } 
		} 
	
		public string ExtReportName 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_EXT_NAME); } 
			set { Write (ATTR_EXT_NAME, value); } 
		} 

	
		public string ReportIDString 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_REPORT_ID); } 
			set { Write (ATTR_REPORT_ID, value); } 
		} 

		/// <summary>
		/// Numeric view of the same attribute that ReportIDString stores, marked ExcludeFromSchema
		/// unlike the stored attributes.
		/// </summary>
		public int ReportID
		{ 
			[SchemaMethod (ExcludeFromSchema = true)]
			get 
			{ 
				string reportIDString = ReportIDString;
				// An empty attribute reads as 0. Other text goes through Convert.ToInt32, which
				// throws FormatException on non-numeric text and OverflowException beyond the int
				// range, so "42" gives 42.
				return (reportIDString.Length == 0) ? 0 : Convert.ToInt32(reportIDString); 
			} 
		
			// Writes the decimal text, so 7 becomes "7" and the getter reads back the same value.
			set { ReportIDString = value.ToString(); } 
		} 

		public String Stamp 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_STAMP); } 
			set { Write (ATTR_STAMP, value); } 
		} 
 
		public XWDateTime DateTimeModified 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_XWDateTime
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadDateTime(ATTR_DT_MODIFIED); } 
			set { Write (ATTR_DT_MODIFIED, value); } 
		} 

		public XWDateTime DateTimePackaged 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_XWDateTime
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadDateTime(ATTR_DT_PACKAGED); } 
			set { Write (ATTR_DT_PACKAGED, value); } 
		} 

		/// <summary>
		/// Read-only. The bytes are stored only through SetReport, which also records the
		/// attachment's file extension.
		/// </summary>
		public Byte[] Report 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadByteArray(ATTR_REPORT); } 
		} 


		/// <summary>
		/// Returns false only when the file cannot be opened or created. Exceptions from the write
		/// or the close are not caught here and reach the caller.
		/// </summary>
		public bool SaveExtFile(string targetFile)
		{
			System.IO.FileStream fsrepDoc;
			
			// Create or Overwrite file:
			try
			{
				// FileMode.Create truncates an existing file or creates a new one, so the file
				// ends up holding just the report bytes.
				fsrepDoc = System.IO.File.Open(targetFile, System.IO.FileMode.Create);
			}
			catch (Exception)
			{
				return false;
			}
				

			fsrepDoc.Write (Report, 0, Report.Length);
			
			fsrepDoc.Close();
			return true;
		}
		
		public void SetReport(byte[] report, string fileExtWithOutLeadingPeriod)
		{
			// A null extension becomes an empty string before it reaches WriteAttachment, and the
			// extension is expected without a leading period, e.g. "pdf".
			string fileExt = fileExtWithOutLeadingPeriod ?? String.Empty;
			WriteAttachment(ATTR_REPORT, report, fileExt);
		}

		#region Local consts and members 
		static private readonly XMLTag	TAG_NAME			= XMLTagStrings.GetTag ("REPORT_COL");
		static private readonly XMLTag	ATTR_NAME			= XMLTagStrings.GetTag ("name");
		static private readonly XMLTag	ATTR_EXTENSION		= XMLTagStrings.GetTag ("ext");
		static private readonly XMLTag	ATTR_EXT_NAME		= XMLTagStrings.GetTag ("extFile_report");
		/// <summary>
		/// Obtained through GetExternalFileTag, unlike the other tags here, which come from GetTag.
		/// </summary>
		static private readonly XMLTag	ATTR_REPORT_ID		= XMLTagStrings.GetExternalFileTag ("reportID");
		static private readonly XMLTag	ATTR_REPORT			= XMLTagStrings.GetTag ("report");
		static private readonly XMLTag	ATTR_STAMP			= XMLTagStrings.GetTag ("stamp");
		static private readonly XMLTag	ATTR_DT_MODIFIED		= XMLTagStrings.GetTag ("modified");
		static private readonly XMLTag	ATTR_DT_PACKAGED		= XMLTagStrings.GetTag ("packaged");

		#endregion Local consts and members
		
	} //	end of ProjReportColDoc class

} // end of namespace Ixrerio.Data.ProjDoc
