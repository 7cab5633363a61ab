/*
 * Adds the owning forms document, the form, whether it was on the estimate at creation, and an
 * error type to the basic record. All of them are read-only after construction.
 */
using VALDANOR.Forms.Busi;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.Forms
{
	public class FormOnEstimateRecord : FormOnEstimateBasicRecord, IFormOnEstimateRecord
	{
		public FormOnEstimateRecord( FormsDoc parentDoc, IFormDoc doc, Form form, IFormSettings settings, bool inEstAtCreation, FormRecordErrorType errorType )
			: base( doc, settings )
		{
			ParentDoc = parentDoc;
			Form = form;
			InEstAtCreation = inEstAtCreation;
			ErrorType = errorType;
		}

		public FormRecordErrorType ErrorType { get; }
		public bool InEstAtCreation { get; }
		public Form Form { get; }
		/// <summary>
		/// The constructor requires a concrete FormsDoc, but callers see it only as IFormsDoc.
		/// </summary>
		public IFormsDoc ParentDoc { get; }
	}
}
