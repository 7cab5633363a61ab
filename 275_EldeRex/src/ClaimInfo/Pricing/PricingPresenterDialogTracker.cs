/*
 * Tracks how many more times each pricing dialog tag may be shown, with one entry for every value
 * of EventMsgPricingPresenter.DialogTagType. The constructor fills the dictionary with each tag's
 * maximum from GetDialogDisplayMax: -1 means unlimited, and WhyPricingDialogInProgress gets 1. A
 * caller checks DialogCanBeDisplayed before showing a dialog and calls DecrementDisplayCount after
 * it, while ResetDisplaysRemaining puts a tag back to its maximum. BundleMe and
 * RestoreMeFromBundle carry the counts and the tax-jurisdiction flag across activity recreation,
 * and restoring sets DeviceHasRotated.
 */
using System;
using System.Collections.Generic;

using Android.OS;

namespace EldeRex.ClaimInfo.Pricing
{
	/// <summary>
	/// This class's primary function is to count and track the dialogs that have been displayed.
	///
	/// This class determines part of the display rules.  Other logic are set by the business rules.
	/// </summary>
	public class PricingPresenterDialogTracker
	{
		/// <summary>
		/// Bundle key for the tax-jurisdiction flag; each dialog count is stored under its enum
		/// name instead.
		/// </summary>
		private const string KeyTaxJurisdictionSelected = "TaxJurisdictionSelected";
		/// <summary>
		/// Sentinel count: -1 passes DialogCanBeDisplayed with no limit, and DecrementDisplayCount
		/// skips it because it is below zero.
		/// </summary>
		private const int UnlimitedDisplays = -1;
		private const int StopShowingDialog = 0;
		private const int ShowOnlyOneTime = 1;

		/// <summary>
		/// Maps each dialog tag to the number of displays it has left.
		/// </summary>
		private Dictionary<EventMsgPricingPresenter.DialogTagType, int> _dialogDisplayTracker;
		private bool _deviceHasRotated;
		private bool _taxJurisdictionSelected;

		public PricingPresenterDialogTracker()
		{
			_dialogDisplayTracker = new Dictionary<EventMsgPricingPresenter.DialogTagType, int>();

			_deviceHasRotated = false;

			_taxJurisdictionSelected = false;

			SetDialogDisplayCounts();
		}


		public void ResetDisplaysRemaining(EventMsgPricingPresenter.DialogTagType tagType)
		{
			int displaysMax = GetDialogDisplayMax(tagType);
			// Remove then Add replaces the entry, because Add alone throws ArgumentException when
			// the key already exists.
			DialogDisplayTracker.Remove(tagType);
			DialogDisplayTracker.Add(tagType, displaysMax);
		}


		public bool DialogCanBeDisplayed(EventMsgPricingPresenter.DialogTagType tagType)
		{
			var canBeDisplayed = true;

			// A tag missing from the dictionary leaves the out value at 0, so it counts as having
			// no displays left.
			DialogDisplayTracker.TryGetValue(tagType, out int currentDisplaysRemaining);

			if (currentDisplaysRemaining == UnlimitedDisplays)
			{
				return canBeDisplayed;
			}

			// Example: WhyPricingDialogInProgress starts at 1 and gives true; after one decrement
			// it holds 0 and gives false.
			canBeDisplayed = currentDisplaysRemaining > StopShowingDialog;

			return canBeDisplayed;
		}


		public void DecrementDisplayCount(EventMsgPricingPresenter.DialogTagType tagType)
		{
			DialogDisplayTracker.TryGetValue(tagType, out int displaysRemaining);

			// Unlimited (-1) and exhausted (0) entries are left unchanged, so an unlimited tag
			// never counts down.
			if (displaysRemaining <= StopShowingDialog)
			{
				return;
			}

			displaysRemaining--;

			DialogDisplayTracker.Remove(tagType);
			DialogDisplayTracker.Add(tagType, displaysRemaining);
		}


		public Bundle BundleMe()
		{
			var bundle = new Bundle();

			// Writes a key for every enum value, storing 0 for absent tags, so the restore step
			// finds an entry for each.
			foreach (var dialogTagType in Enum.GetValues(typeof(EventMsgPricingPresenter.DialogTagType)))
			{
				if (DialogDisplayTracker.TryGetValue((EventMsgPricingPresenter.DialogTagType)dialogTagType, out int displaysRemaining))
				{
					bundle.PutInt(dialogTagType.ToString(), displaysRemaining);
				}
				else
				{
					bundle.PutInt(dialogTagType.ToString(), StopShowingDialog);
				}
			}

			bundle.PutBoolean(KeyTaxJurisdictionSelected, TaxJurisdictionSelected);

			return bundle;
		}


		public void RestoreMeFromBundle(Bundle bundle)
		{
			// Marks that the state came from a bundle; callers read this through DeviceHasRotated.
			_deviceHasRotated = true;

			// Clearing first keeps the Add calls below from throwing on keys that already exist.
			DialogDisplayTracker.Clear();

			foreach (var dialogTagType in Enum.GetValues(typeof(EventMsgPricingPresenter.DialogTagType)))
			{
				// Bundle.GetInt returns 0 for a missing key, so a tag absent from the bundle comes
				// back as stopped.
				var displaysRemaining = bundle.GetInt(dialogTagType.ToString());

				DialogDisplayTracker.Add((EventMsgPricingPresenter.DialogTagType)dialogTagType, displaysRemaining);
			}

			TaxJurisdictionSelected = bundle.GetBoolean(KeyTaxJurisdictionSelected);
		}


		private void SetDialogDisplayCounts()
		{
			// Called once from the constructor on an empty dictionary; a second call would throw
			// on duplicate keys.
			foreach (var dialogTagType in Enum.GetValues(typeof(EventMsgPricingPresenter.DialogTagType)))
			{
				var displaysMax = GetDialogDisplayMax((EventMsgPricingPresenter.DialogTagType)dialogTagType);

				DialogDisplayTracker.Add((EventMsgPricingPresenter.DialogTagType)dialogTagType, displaysMax);
			}
		}

		private int GetDialogDisplayMax(EventMsgPricingPresenter.DialogTagType dtt)
		{
			int display = UnlimitedDisplays;

			// Every tag other than WhyPricingDialogInProgress falls through with
			// UnlimitedDisplays.
			switch (dtt)
			{
				case EventMsgPricingPresenter.DialogTagType.WhyPricingDialogInProgress:
					display = ShowOnlyOneTime;
					break;
			}

			return display;
		}


		private Dictionary<EventMsgPricingPresenter.DialogTagType, int> DialogDisplayTracker
		{
			get
			{
				return _dialogDisplayTracker;
			}
			set
			{
				_dialogDisplayTracker = value;
			}
		}

		public bool DeviceHasRotated
		{
			get
			{
				return _deviceHasRotated;
			}
		}

		public bool TaxJurisdictionSelected
		{
			get
			{
				return _taxJurisdictionSelected;
			}
			set
			{
				_taxJurisdictionSelected = value;
			}
		}
	}
}
