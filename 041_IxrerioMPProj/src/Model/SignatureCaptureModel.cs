/*
 * Keeps one SignatureDoc in memory and writes it to the global data table as a signature document
 * keyed by the current user's Xid. Saving and clearing both stamp the sync time, serialize the
 * document to a blob and start an asynchronous add-or-update.
 */
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
	public class SignatureCaptureModel : Core.Sys.IModel
	{

		public SignatureDoc _signatureDoc;

		public IXm8State Xm8State { get; private set; }

		public bool ShowErrors { get; private set; }

		public SignatureCaptureModel(IXm8State xm8State, bool showErrors = false)
		{
			Xm8State = xm8State;
			ShowErrors = showErrors;

			_signatureDoc = new SignatureDoc();
		}

		public void SaveSignatureDoc()
		{
			Core.Interface.ITables.IGlobalData globalData = Xm8State.CoreTables.GlobalData;

			this._signatureDoc.TimeLastSynced = new Core.Sys.XWDateTime(true);

			byte[] signDocBlob;
			_signatureDoc.Save(out signDocBlob, true);

			// Uses the same user key as ClearSignatureDoc, so a later clear overwrites the record
			// written here.
			globalData.AddOrUpdateAsync(null, Core.Interface.ITables.GlobalDataType.SignatureDocument,
				Xm8State.UserRecord.Xid.ToString(), "", signDocBlob,
				(bool result) =>
			{
			});
		}

		public void ClearSignatureDoc()
		{
			Core.Interface.ITables.IGlobalData globalData = Xm8State.CoreTables.GlobalData;

			_signatureDoc.TimeLastSynced = new Core.Sys.XWDateTime(true);
			// Clearing drops only the signature; the rest of the document is saved unchanged.
			_signatureDoc.Signature = null;

			byte[] signDocBlob;
			_signatureDoc.Save(out signDocBlob, true);

			globalData.AddOrUpdateAsync(null, Core.Interface.ITables.GlobalDataType.SignatureDocument,
				Xm8State.UserRecord.Xid.ToString(), "", signDocBlob,
				(bool result) =>
			{
			});
		}

	}
}
