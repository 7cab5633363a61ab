using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using System.Linq;

namespace Shared.Models
{
	public class ClaimStatusModel
	{
		private readonly EstData _estData;
		private readonly ProjInfoDoc _info;

		public ClaimStatusModel(EstData estData)
		{
			_estData = estData;
			_info = estData.EstimateDoc.Info;

			// A company code that cannot be parsed falls back to 0.
			if (!int.TryParse(estData.EstimateDoc.XNetInfo.ProfileCompanyCode, out int companyCode)) {
			        companyCode = 0;
			}

			CompletionInfo = new CompletionInfo(estData.Xm8State.CoreTables, companyCode);
			// The built ProjInfoDoc keeps no job-not-sold reason id beside the old claim status: the status is its
			// ClaimStatus, and the reason is the one that names it as its OldReasonType (as 197's required
			// presenter relates them), so there is no old status to carry over into a reason id here.
		}

		/// <summary>
		/// Needs an assignment project, the claim status feature enabled, and at least one status;
		/// a null status list counts as none.
		/// </summary>
		public bool ClaimStatusAvailable => _estData.EstimateDoc.Info.IsAsgn && _estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ClaimStatus) && CompletionInfo.ClaimStatuses?.Count > 0;

		public int OldClaimStatus
		{
			get => (int)_info.ClaimStatus;
			set => _info.ClaimStatus = (ClaimStatusEnum)value;
		}

		public int JobNotSoldReason
		{
			// No status (None) is no reason; a reason id no loaded reason has clears the status.
			get => _info.ClaimStatus == ClaimStatusEnum.None ? 0 : CompletionInfo.ClaimStatuses.FirstOrDefault(r => r.OldReasonType == (int)_info.ClaimStatus)?.ID ?? 0;
			set => _info.ClaimStatus = (ClaimStatusEnum)(CompletionInfo.ClaimStatuses.FirstOrDefault(r => r.ID == value)?.OldReasonType ?? 0);
		}

		public bool HasClaimStatus => JobNotSoldReason != 0;

		public CompletionInfo CompletionInfo { get; private set; }
	}
}
