/*
 * Declares a single contract for controls that can move focus to a spot identified by a kitchen
 * ID, control ID and subcontrol ID.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Low;
using Ixrerio.UI.Writer;

namespace XV.UI.AsBuilt
{
	#region IErrorFocusControl
	public interface IErrorFocusControl
	{
		/// <summary>
		/// The contract sets no rules on these identifiers, so each implementer decides how to
		/// handle null or unknown values.
		/// </summary>
		void SetFocusTo(string kitchenID, int controlID, int subcontrolID);
	}
	#endregion
}
