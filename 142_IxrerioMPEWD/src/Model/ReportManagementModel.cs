/*
 * Exposes the estimate, its state and the pinned loss recap setting to a report management dialog;
 * LossRecapPinned reads and writes State.UserLastUsed directly and keeps no copy.
 */
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
	/// <summary>
	/// The model behind the Report management dialog.
	/// </summary>
	public class ReportManagementModel : IModel
	{
		#region Public Properties

		[CanBeNull]
		public EDPL EdPl { get; set; }

		[NotNull]
		public IXm8State State { get; private set; }

		[NotNull]
		public EstData EstData { get; private set; }

		public bool LossRecapPinned 
		{
			get { return State.UserLastUsed.LossRecapIsPinned; }
			set { State.UserLastUsed.LossRecapIsPinned = value; }
		}

		internal bool IsFormCompleteLinkVisible { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// State and EstData are taken from edpl once, so assigning EdPl later does not update
		/// them.
		/// </summary>
		public ReportManagementModel([NotNull] EDPL edpl)
		{
			if (edpl == null) throw new System.ArgumentNullException("edpl");
			EdPl = edpl;
			State = edpl.ED.Xm8State;
			EstData = edpl.ED;
		}

		#endregion
	}
}
