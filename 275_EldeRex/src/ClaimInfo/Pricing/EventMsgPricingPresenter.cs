using System;
namespace EldeRex.ClaimInfo.Pricing
{
	/// <summary>
	/// Holds the pending pricing dialog: its message, tag type and whether to show once or update.
	/// </summary>
	public class EventMsgPricingPresenter
	{
		string _dialogMsg;

		public EventMsgPricingPresenter()
		{
			Operation = PricingPresenterOperation.Ready;
		}

		public bool IsCheckPoint { get; set; }
		public Action<bool, string, string> OnStart { get; set; }
		public PricingPresenterOperation Operation { get; set; }
		public DialogTagType TagType { get; set; }
		public string DialogMessage
		{
			get
			{
				return _dialogMsg;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null after any
				// set; before a set it stays null.
				_dialogMsg = string.IsNullOrEmpty(value) ? string.Empty : value;
			}
		}

		public enum PricingPresenterOperation
		{
			Ready,
			DialogShowOnce,
			DialogUpdate
		}

		public enum DialogTagType
		{
			TTLPlError,
			NoZipMatchError,
			// Named by PricingPresenterDialogTracker (the one-time "why pricing" dialog), which the enum did not hold;
			// added at the end, no number moved.
			WhyPricingDialogInProgress
		}
	}
}
