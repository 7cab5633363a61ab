/*
 * Bundles the estimate data and connection results for a collaboration dialog with the e-mail
 * address and message that the user edits.
 */
using Core.Busi.XactNet;
using Core.Data;
using Core.Rpt.Print;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer;
using Core.Busi.VelmeRo;

namespace Ixrerio.MP.DataTransfer.Model {
    public class XICollaborationDialogModel : IModel {

		//******
		//
		// Properties
		//
		//******
        [NotNull]
        internal EstData EstData { get; private set; }
		[NotNull]
		internal ConnectionResults ConnectionResults { get; private set; }
		
        [NotNull]
        public string EmailAddress { get; set; }
        [NotNull]
        public string Message { get; set; }
		
		//******
		//
		// Initialization methods
		//
		//******
		public XICollaborationDialogModel([NotNull] EstData ed, [NotNull] ConnectionResults connectionResults) {
			EstData = ed;
			ConnectionResults = connectionResults;
			// Both editable strings start empty rather than null, so their NotNull markers hold
			// before the user types anything.
			EmailAddress = string.Empty;
			Message = string.Empty;
		}
	}
}
