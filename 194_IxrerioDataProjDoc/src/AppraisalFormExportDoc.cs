/*
 * Builds an APPRAISAL_FORM_EXPORT element that holds an appraisal form as a child, alongside
 * survey and loss dates, peril, excess amount and insured e-mail as attributes. The child form is
 * created lazily with this element as its parent.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Core.Data;
using Ixrerio.Data.ProjPLShared;
using Core.Data.SollaTro;

namespace Ixrerio.Data.ProjDoc
{
	public class AppraisalFormExportDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("APPRAISAL_FORM_EXPORT");
		private static readonly XMLTag ATTR_SURVEY_DATE = XMLTagStrings.GetTag("surveyDate");
		private static readonly XMLTag ATTR_LOSS_DATE = XMLTagStrings.GetTag("lossDate");
		private static readonly XMLTag ATTR_PERIL = XMLTagStrings.GetTag("peril");
		private static readonly XMLTag ATTR_EXCESS_AMOUNT = XMLTagStrings.GetTag("excessAmount");
		private static readonly XMLTag ATTR_INSURED_EMAIL = XMLTagStrings.GetTag("insuredEmail");

		/// <summary>
		/// Caches the child form; it stays null until AppraisalForm is first read.
		/// </summary>
		private AppraisalFormDoc _appraisalFormDoc;

		public AppraisalFormExportDoc()
			: base(TAG_NAME)
		{
		}

		public AppraisalFormExportDoc(AppraisalFormExportDoc peer)
			: base(peer)
		{
		}

		public AppraisalFormExportDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public AppraisalFormDoc AppraisalForm
		{
			get
			{
				if (_appraisalFormDoc == null)
					_appraisalFormDoc = new AppraisalFormDoc(this);

				return _appraisalFormDoc;
			}
			set
			{
				// Copies the given form's content into the owned child through Assign rather than
				// replacing the reference. The child is created first if it does not yet exist.
				AppraisalForm.Assign(value);
			}
		}

		public XWDateTime SurveyDate
		{
			get
			{
				return ReadDateTime(ATTR_SURVEY_DATE);
			}
			set
			{
				Write(ATTR_SURVEY_DATE, value);
			}
		}

		public XWDateTime LossDate
		{
			get
			{
				return ReadDateTime(ATTR_LOSS_DATE);
			}
			set
			{
				Write(ATTR_LOSS_DATE, value);
			}
		}

		public string Peril
		{
			get
			{
				return ReadString(ATTR_PERIL);
			}
			set
			{
				Write(ATTR_PERIL, value);
			}
		}

		public double ExcessAmount
		{
			get
			{
				return ReadDouble(ATTR_EXCESS_AMOUNT);
			}
			set
			{
				Write(ATTR_EXCESS_AMOUNT, value);
			}
		}

		public string InsuredEmail
		{
			get
			{
				return ReadString(ATTR_INSURED_EMAIL);
			}
			set
			{
				Write(ATTR_INSURED_EMAIL, value);
			}
		}

		protected override void DestroySubElements()
		{
			// Drops only the cached reference, so the next AppraisalForm read builds a new child.
			_appraisalFormDoc = null;
		}
	}
}
