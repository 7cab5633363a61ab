/*
 * Holds a reports element whose data attribute stores one attached file, plus a list of file-info
 * children describing the reports. SetFile writes the file name and the attachment, and
 * GetReportByName loads the attached bytes as a zip archive and reads a named entry from it. The
 * loaded archive is cached in a field that SetFile and Assign reset. Each ReportFileInfoDoc only
 * stores a code, a file name and a description as string attributes.
 */
using Core.Sys;

namespace Core.Data.SollaTro{
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ReportsDoc:XactDocContainer<ReportFileInfoDoc>{
		/// <summary>
		/// Archive loaded from Data, null until the first GetReportByName call.
		/// </summary>
		private XactZip _zip;

		public ReportsDoc():base(TAG_NAME) {
		}

		public ReportsDoc(ReportsDoc peer):base(peer) {
		}

		public byte[] Data {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadByteArray(ATTR_DATA, null);
			}
		}

		protected override XMLTag EleTag{
			get {
				return TAG_NAME;
			}
		}

		public void SetFile(string fileName, byte[] data) {
			_zip = null;
			Write(ATTR_FILE_NAME, fileName);
			// The attachment type comes from the file name's extension, e.g. "summary.zip" gives
			// "zip".
			WriteAttachment(ATTR_DATA, data, SysFile.GetFileExtWithOutLeadingPeriod(fileName));
			if (data == null) {
				// With null data the attribute is also set to an empty string explicitly.
				Write(ATTR_DATA, string.Empty);
			}
		}
		
		/// <summary>
		/// Returns the report file with the given name from the zipped data
		/// </summary>
		public byte[] GetReportByName(string fileName) {
			// The loaded zip is cached and reloaded only when missing or empty. SetFile and
			// Assign clear the cached zip so the next call loads the new data.
			if (_zip == null || _zip.IsEmpty) {
				_zip = new XactZip();
				string errCode;
				// The error code is not used, and a failed load makes this call return null.
				if (!_zip.Load(Data, out errCode)) {
					return null;
				}
			}
			return _zip.ReadFile(fileName);
		}
		public void Assign(ReportsDoc peer) {
			_zip = null;
			base.Assign(peer);
		}
		#region private 
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPORTS");
		/// <summary>
		/// Obtained through GetExternalFileTag, unlike the other tags, and used both by
		/// WriteAttachment in SetFile and by ReadByteArray in Data.
		/// </summary>
		private static readonly XMLTag ATTR_DATA = XMLTagStrings.GetExternalFileTag("data");
		private static readonly XMLTag ATTR_FILE_NAME = XMLTagStrings.GetTag("fileName");
		#endregion
	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ReportFileInfoDoc:XactDocContained {

		public ReportFileInfoDoc():base(TAG_NAME) {
		}
		
		public ReportFileInfoDoc(ReportFileInfoDoc peer):base(peer) {
		}

		/// <summary>
		/// Each property below maps to one string attribute of the FILE_INFO element.
		/// </summary>
		public string ReportCode {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_REPORT_CODE);
			}
			set {
				Write(ATTR_REPORT_CODE,value);
			}
		}
		public string ReportFileName {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_REPORT_FILE_NAME);
			}
			set {
				Write(ATTR_REPORT_FILE_NAME,value);
			}
		}
		public string ReportDescription {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_REPORT_DESC);
			}
			set {
				Write(ATTR_REPORT_DESC,value);
			}
		}

		protected override XMLTag EleTag{
			get { return TAG_NAME; }
		}

		public void Assign(ReportFileInfoDoc peer) {
			base.Assign(peer);
		}
		#region private

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FILE_INFO");
		private static readonly XMLTag ATTR_REPORT_CODE = XMLTagStrings.GetTag("reportCode");
		private static readonly XMLTag ATTR_REPORT_FILE_NAME = XMLTagStrings.GetTag("reportFileName");
		private static readonly XMLTag ATTR_REPORT_DESC = XMLTagStrings.GetTag("reportDesc");
		#endregion 
	}
}
