/*
 * Wraps one vendor request document for display in the history list, or acts as a placeholder when
 * built from null. Each time property reads and writes through to the document. A placeholder
 * instead returns a fresh empty XWDateTime and ignores writes. The constructor also loads an
 * import status from the document, which drives MessageType and DisplayMessage. A placeholder has
 * no status and reports success.
 */
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	public class VendorRequestItem
	{
		private readonly VendorRequestDoc _vendorRequestDoc;

		/// <summary>
		/// This is set only by the constructor, when it receives a null document.
		/// </summary>
		public bool FakeItem { get; private set; }

		public XWDateTime TimeCreated
		{
			get
			{
				if (FakeItem)
				{
					return new XWDateTime();
				}
				return _vendorRequestDoc.TimeCreated;
			}
			set
			{
				if (!FakeItem)
				{
					_vendorRequestDoc.TimeCreated = value;
				}
			}
		}

		public XWDateTime TimeSent
		{
			get
			{
				if (FakeItem)
				{
					return new XWDateTime();
				}
				// The sent time is the date on the document's general info, not a field of the
				// request itself.
				return _vendorRequestDoc.GeneralInfoDoc.Date;
			}
			set
			{
				if (!FakeItem)
				{
					_vendorRequestDoc.GeneralInfoDoc.Date = value;
				}
			}
		}

		public XWDateTime TimeRecieved
		{
			get
			{
				if (FakeItem)
				{
					return new XWDateTime();
				}
				return _vendorRequestDoc.TimeRecieved;
			}
			set
			{
				if (!FakeItem)
				{
					_vendorRequestDoc.TimeRecieved = value;
				}
			}
		}

		public XWDateTime TimeCancelSent
		{
			get
			{
				if (FakeItem)
				{
					return new XWDateTime();
				}
				return _vendorRequestDoc.TimeCancelSent;
			}
			set
			{
				if (!FakeItem)
				{
					_vendorRequestDoc.TimeCancelSent = value;
				}
			}
		}

		public string LastModifiedStamp
		{
			get
			{
				System.DateTime dateTime;
				// The latest stage that has a non-empty time wins: cancel, then received, then
				// sent, falling back to creation. Example: an item with both sent and received
				// times shows the received time.
				if (TimeCancelSent != null && !TimeCancelSent.IsEmpty)
				{
					dateTime = TimeCancelSent.DateTime;
				}
				else if (TimeRecieved != null && !TimeRecieved.IsEmpty)
				{
					dateTime = TimeRecieved.DateTime;
				}
				else if (TimeSent != null && !TimeSent.IsEmpty)
				{
					dateTime = TimeSent.DateTime;
				}
				else
				{
					dateTime = TimeCreated.DateTime;
				}
				// The short date and short time are formatted in the current culture and joined by
				// a space.
				return dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString();
			}
		}

		public ImportVendorErrorStatus MessageType
		{
			get
			{
				// A missing status, as on a placeholder, counts as success.
				if (ImportStatus == null)
				{
					return ImportVendorErrorStatus.Success;
				}
				return ImportStatus.Status;
			}
		}

		public string DisplayMessage
		{
			get
			{
				switch (MessageType)
				{
				case ImportVendorErrorStatus.Error:
					return Core.Data.Res.RS.ERROR;
				case ImportVendorErrorStatus.Warning:
					return Core.Data.Res.RS.WARNING_STR;
				case ImportVendorErrorStatus.Success:
					return RS.OK;
				// Any other status value is also shown as OK.
				default:
					return RS.OK;
				}
			}
		}

		public ImportVendorStatus ImportStatus { get; private set; }

		public string Status
		{
			get
			{
				// The order is cancel, received, sent, else unsent. Here a time counts whenever it
				// is non-null, without the IsEmpty test used by LastModifiedStamp.
				if (TimeCancelSent != null)
				{
					return RS.VENDOR_INVOICE_MESSAGE_STATUS_CANCEL_SENT;
				}
				if (TimeRecieved != null)
				{
					return RS.RECEIVED;
				}
				if (TimeSent != null)
				{
					return RS.MESSAGE_STATUS_SENT;
				}
				return RS.VENDOR_INVOICE_MESSAGE_STATUS_UNSENT;
			}
		}

		public VendorRequestItem(VendorRequestDoc requestDoc)
		{
			// A null document leaves both the document and ImportStatus unset, so every accessor
			// must check FakeItem first.
			if (requestDoc == null)
			{
				FakeItem = true;
				return;
			}
			_vendorRequestDoc = requestDoc;
			ImportStatus = new ImportVendorStatus();
			ImportStatus.LoadFromDoc(requestDoc);
		}

		public override string ToString()
		{
			// A placeholder shows the no-requests text; a real item shows its creation time.
			if (FakeItem)
			{
				return RS.VENDOR_INVOICE_NO_REQUESTS;
			}
			return TimeCreated.ToShortDateString() + " " + TimeCreated.ToShortTimeString();
		}
	}
}
