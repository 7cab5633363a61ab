/*
 * Builds the ordered list of date fields shown for an estimate, each with a type, a label and an
 * inspection name. Each date is added when its availability flag on the IXm8State is set. The
 * post-loss-estimate flag overrides that: it forces the contracted, assigned, estimate-completed
 * and job-completed dates on, and suppresses every other date. List order follows the order of the
 * checks, so moving a block reorders the result.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Shared.Res;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;

namespace Shared.Util
{
	/// <summary>
	/// Details on Database logic relating to the Inspection dates grid framework group for the Sketch inspection grid
	/// </summary>
	public class DateTypesRetriever
	{
		/// <summary>
		/// Same as the two-argument form with isAsgn false, so the contacted date depends only on
		/// the CALL_DATE flag.
		/// </summary>
		public static List<DateIdent> GetDates(IXm8State xm8State)
		{
			return GetDates(false, xm8State);
		}

		public static List<DateIdent> GetDates(bool isAsgn, IXm8State xm8State)
		{
			#region Create dataset and get framework group data

			var diList = new List<DateIdent>();

			#endregion

			#region Show/hide dates as needed
			//Date Of Loss
			bool isPostLossEstimate = xm8State.IsAvailable(AvailableEnum.BIT_POST_LOSS_ESTIMATE);

			// The date of loss is dropped for post-loss estimates even when its own flag is set.
			if (xm8State.IsAvailable(AvailableEnum.DATE_OF_LOSS) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.Loss, RS.IDS_ADM_DATE_OF_LOSS, RS.INS_ADM_DATE_OF_LOSS);
			}

			//Job Contracted
			if (xm8State.IsAvailable(AvailableEnum.JOB_CONTRACTED_DATE) || isPostLossEstimate)
			{
				// Post-loss estimates always get this date, whatever the JOB_CONTRACTED_DATE flag
				// says.
				AddDate(diList, DateType.Contracted, RS.IDS_ADM_DATE_JOB_CONTRACTED, RS.INS_ADM_DATE_JOB_CONTRACTED);
			}

			//Est Assigned
			if (xm8State.IsAvailable(AvailableEnum.ESTIMATE_ASSIGNED_DATE) || isPostLossEstimate)
			{
				AddDate(diList, DateType.Assigned, RS.IDS_ADM_DATE_EST_ASSIGNED, RS.INS_ADM_DATE_EST_ASSIGNED);
			}

			//Lead received
			if (xm8State.IsAvailable(AvailableEnum.LEAD_RECEIVED_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.LeadReceived, RS.IDS_ADM_DATE_RECEIVED, RS.INS_ADM_DATE_RECEIVED);
			}

			//Lead Entered
			if (xm8State.IsAvailable(AvailableEnum.LEAD_ENTERED_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.Contracted, RS.IDS_ADM_DATE_ENTERED, RS.INS_ADM_DATE_ENTERED);
			}

			//Contacted
			if ((xm8State.IsAvailable(AvailableEnum.CALL_DATE) || isAsgn) && !isPostLossEstimate)
			{
				// isAsgn forces the contacted date in when CALL_DATE is off, but not for post-loss
				// estimates.
				AddDate(diList, DateType.Call, RS.IDS_ADM_DATE_CONTACTED, RS.INS_ADM_DATE_CONTACTED);
			}

			//Appointment
			if (xm8State.IsAvailable(AvailableEnum.BIT_CLAIM_MGMT) && !isPostLossEstimate)
			{
				// The appointment date is keyed to the claim-management flag rather than to a date
				// flag of its own.
				AddDate(diList, DateType.Appointment, RS.IDS_ADM_DATE_APPOINTMENT, RS.INS_ADM_DATE_APPOINTMENT);
			}

			//Inspection:
			if (xm8State.IsAvailable(AvailableEnum.INSPECT_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.InspectionDone, RS.IDS_ADM_DATE_INSPECTED, RS.INS_ADM_DATE_INSPECTED);
			}

			//Job Begin
			if (xm8State.IsAvailable(AvailableEnum.JOB_BEGIN_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.InspectionDone, RS.IDS_ADM_DATE_JOB_BEGAN, RS.INS_ADM_DATE_JOB_BEGAN);
			}

			//Estimate Completed
			if (xm8State.IsAvailable(AvailableEnum.ESTIMATE_COMPLETED_DATE) || isPostLossEstimate)
			{
				// Like the contracted and assigned dates, this one is forced on by the post-loss
				// flag.
				AddDate(diList, DateType.EstimateCompleted, RS.IDS_ADM_DATE_EST_COMPLETED, RS.INS_ADM_DATE_EST_COMPLETED);
			}

			//Job Completed
			if (xm8State.IsAvailable(AvailableEnum.JOB_COMPLETED_DATE) || isPostLossEstimate)
			{
				AddDate(diList, DateType.Completed, RS.IDS_ADM_DATE_JOB_COMPLETED, RS.INS_ADM_DATE_JOB_COMPLETED);
			}

			//Contents
			if (xm8State.IsAvailable(AvailableEnum.CONTENTS_COMPLETED) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.ContentsCompleted, RS.IDS_ADM_DATE_CONTENTS_COMPLETED, RS.INS_ADM_DATE_CONTENTS_COMPLETED);
			}

			//Projected Start
			if (xm8State.IsAvailable(AvailableEnum.JOB_PROJECTED_START_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.ProjectedStart, RS.IDS_ADM_DATE_PROJECTED_START, RS.INS_ADM_DATE_PROJECTED_START);
			}

			//Projected Completed
			if (xm8State.IsAvailable(AvailableEnum.JOB_PROJECTED_COMPLETED_DATE) && !isPostLossEstimate)
			{
				AddDate(diList, DateType.ProjectedCompleted, RS.IDS_ADM_DATE_PROJECTED_COMPLETE, RS.INS_ADM_DATE_PROJECTED_COMPLETE);
			}

			#endregion Show/hide dates as needed

			return diList;
		}

		/// <summary>
		/// Labels are stored as given, and each call appends, so list order matches call order.
		/// </summary>
		private static void AddDate(List<DateIdent> diList, DateType type, string labelId, string inspectionName)
		{
			var dateIdent = new DateIdent();
			dateIdent.Type = type;
			dateIdent.Label = labelId;
			dateIdent.InspectionName = inspectionName;
			diList.Add(dateIdent);
		}
	}
}
