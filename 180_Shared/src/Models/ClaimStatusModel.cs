using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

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

			// ReSharper disable once PossibleNullReferenceException
			if (_info.JobNotSoldReasonID == 0 && _info.OldClaimStatus != 0)
			{
				foreach (var r in CompletionInfo.ClaimStatuses)
				{
					if (r.OldReasonType == _info.OldClaimStatus)
					{
						_info.JobNotSoldReasonID = r.ID;
						_info.OldClaimStatus = 0;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Needs an assignment project, the claim status feature enabled, and at least one status;
		/// a null status list counts as none.
		/// </summary>
		public bool ClaimStatusAvailable => _estData.EstimateDoc.Info.IsAsgn() && _estData.IsAvailable(AvailableEnum.ClaimStatus) && CompletionInfo.ClaimStatuses?.Count > 0;

		public int OldClaimStatus
		{
			get => _info.OldClaimStatus;
			set => _info.OldClaimStatus = value;
		}

		public int JobNotSoldReason
		{
			get => _info.JobNotSoldReasonID;
			set => _info.JobNotSoldReasonID = value;
		}

		public bool HasClaimStatus => JobNotSoldReason != 0;

		public CompletionInfo CompletionInfo { get; private set; }
	}
}
