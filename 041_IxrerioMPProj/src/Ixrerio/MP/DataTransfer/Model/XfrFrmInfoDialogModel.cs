/*
 * Holds the report name, description and detail text for a report information dialog; Initialize
 * fills them, since there is no constructor.
 */
using System.Data.SqlClient;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.DataTransfer.Model {
    public class XfrFrmInfoDialogModel : IModel
    {
        //******
        //
        // Properties
        //
        //******		
        [NotNull]
        public string ReportNameText { get; set; }
        [NotNull]
        public string ReportDescText { get; set; }
        [NotNull]
        public string ReportText { get; set; }
		
		//******
		//
		// Methods
		//
		//******
		public void Initialize([CanBeNull] IReportTemplate templateTbl, [NotNull] string reportName, [NotNull]string reportDesc, [NotNull]string detailDesc) {
			// Until Initialize runs, all three strings are null despite their NotNull markers, so
			// call it before the view reads them.
			ReportNameText = reportName;
			ReportDescText = reportDesc;
			ReportText = detailDesc;
		}
	}
}
