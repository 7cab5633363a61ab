/*
 * Switches an estimate to a different price list through a chain of asynchronous callbacks, where
 * each step calls the next one when it finishes. ChangePriceList stores the request in fields and
 * then takes one of three paths: reload the same list, clear to no price list, or go through
 * currency validation, opening the list, choosing a jurisdiction, updating taxes and the
 * checkpoint list, and optional repricing. Prompts, jurisdiction pickers and repricing are left to
 * event subscribers. The fields carry state between steps, and ChangingPriceList stops a second
 * change from starting until PriceListChangeAttempted reports the outcome.
 */
namespace Ixrerio.Busi.Windows
{
	using Core.Busi;
	using Core.Data;
	using Core.Data.Res;
	using Core.Sys;
	using Core.Sys.NoRes;
	using Core.Sys.Windows;
	using System;
	using System.Globalization;
	using System.Linq;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Pricelist.Busi;
	using Jalterel.Core.Pricelist.Extensions;
	using Jalterel.Core.Project;
	using Jalterel.Core.Project.Busi;
	using Jalterel.Core.Project.ProjDoc;
	using Ixrerio.Busi.EDPL;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.PL;
	using Ixrerio.Data;
	using Ixrerio.Data.NetworkingModels;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.ProjDoc.Translation;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Data.Res;
	using Ixrerio.Interface.ITables;

	public class PriceListChanger
	{
		/// <summary>
		/// A subscriber reprices the estimate from the old list's currency to newCurrencySymbol and
		/// must invoke onComplete, because FinalizePriceListChanged runs only from that callback.
		/// </summary>
		public delegate void RepriceCurrencyProcessDelegate(PriceListKeyObject oldPLKeyObj, string newCurrencySymbol, Action onComplete);

		public delegate void RequestJurisdictionFromListDelegate(PriceListKeyObject plKeyObj, ZipCodeJurisdictions existingJuridictions, Action<JurisdictionList> onComplete);

		/// <summary>
		/// Raised with Success true by OnPriceListChanged and with Success false by
		/// OnUnableToChangePriceList.
		/// </summary>
		public event EventHandler<PriceListChangerEventArgs> PriceListChangeAttempted;

		/// <summary>
		/// With no subscriber, OnRequestJurisdiction continues at once with an empty
		/// JurisdictionList.
		/// </summary>
		public event Action<PriceListKeyObject, Action<JurisdictionList>> RequestJurisdiction;

		public event RequestJurisdictionFromListDelegate RequestJurisdictionFromList;

		/// <summary>
		/// The arguments are fromMIL, the old key and a callback that takes the reprice count; with
		/// no subscriber the count is 0.
		/// </summary>
		public event Action<bool, PriceListKeyObject, Action<int>> RepriceProcess;

		public event RepriceCurrencyProcessDelegate RepriceCurrencyProcess;

		/// <summary>
		/// With no subscriber, ShowMessageBox shows nothing, so no MessageBoxInfo.ClosedEvent
		/// continuation runs.
		/// </summary>
		public event ShowMessageDelegate ShowMessage;

		private EDPL _estDataPriceList;
		private EstData _estData;
		private PriceList _priceList;
		private PriceListKeyObject _plKeyObj;
		/// <summary>
		/// The key that was in effect before the change, used for the audit trail and repricing;
		/// OnPriceListChanged clears it.
		/// </summary>
		private PriceListKeyObject _oldPLKeyObj;
		private ZipCodeJurisdictions _zipCodeJurisdictions;
		
		/// <summary>
		/// Set by CheckCurrencies when the new list's currency must be applied; a non-null value
		/// makes OnPriceListChanged write its ID into the estimate.
		/// </summary>
		private CurrencyDoc _currencyDoc;
		/// <summary>
		/// True when the estimate has items and both currency IDs are nonzero but differ, either
		/// after Yes on the prompt or when one currency is unknown.
		/// </summary>
		private bool _currencyReprice;
		
		/// <summary>
		/// A jurisdiction supplied by the caller; when it is non-null, GotZipJurisdictions applies
		/// it without asking.
		/// </summary>
		private JurisdictionList _newJurisdiction;

		public bool ChangingPriceList { get; private set; }

		/// <summary>
		/// The success outcome: Success is true even when error carries a reason, for example from
		/// a same-list reload that returned no list.
		/// </summary>
		private void OnPriceListChanged(string error = "")
		{
			ChangingPriceList = false;
			if (_currencyDoc != null)
			{
				// The currency ID is written before the event is raised, so handlers see the
				// estimate in its new currency.
				_estDataPriceList.ED.EstimateDoc.Info.Currency = _currencyDoc.ID;
			}
			EventHandler<PriceListChangerEventArgs> priceListChanged = PriceListChangeAttempted;

			if (priceListChanged != null)
			{
				PriceListChangerEventArgs eventArgs = new PriceListChangerEventArgs
				{
					Success = true,
					PLKeyObj = _plKeyObj,
					CurrencyDocIfChanged = _currencyDoc,
					ErrorMessage = error
				};
				priceListChanged(this, eventArgs);
			}
			// Resets the per-change state so that the next ChangePriceList call starts without a
			// leftover old key or currency.
			_oldPLKeyObj = null;
			_currencyDoc = null;
		}

		/// <summary>
		/// The failure outcome: the event args carry only the message, with no key and no currency.
		/// </summary>
		private void OnUnableToChangePriceList(string errorMessage)
		{
			ChangingPriceList = false;
			EventHandler<PriceListChangerEventArgs> priceListChanged = PriceListChangeAttempted;
			if (priceListChanged == null)
			{
				return;
			}

			PriceListChangerEventArgs eventArgs = new PriceListChangerEventArgs
			{
				Success = false,
				ErrorMessage = errorMessage,
			};
			priceListChanged(this, eventArgs);
			_currencyDoc = null;
		}

		private void OnRequestJurisdiction(Action<JurisdictionList> onJurisdictionSelected)
		{
			if (RequestJurisdiction != null)
			{
				RequestJurisdiction(_plKeyObj, onJurisdictionSelected);
			}
			else
			{
				onJurisdictionSelected(new JurisdictionList());
			}
		}

		private void OnRequestJurisdictionFromExistingList(ZipCodeJurisdictions existingJurisdictions, Action<JurisdictionList> onJurisdictionSelected)
		{
			if (RequestJurisdictionFromList == null)
			{
				onJurisdictionSelected(new JurisdictionList());
				return;
			}

			RequestJurisdictionFromList(_plKeyObj, existingJurisdictions, onJurisdictionSelected);
		}
		
		/// <summary>
		/// Both callers in this class pass false for fromMIL and ignore the count.
		/// </summary>
		private void OnRepriceProcess(bool fromMIL, Action<int> onRepriced)
		{
			if (RepriceProcess != null)
			{
				RepriceProcess(fromMIL, _oldPLKeyObj, onRepriced);
			}
			else
			{
				onRepriced(0);
			}
		}

		private void OnRepriceCurrencyProcess(PriceListKeyObject oldPLKeyObj, string currencySymbol, Action onCurrencyRepriced)
		{
			if (RepriceCurrencyProcess != null)
			{
				RepriceCurrencyProcess(oldPLKeyObj, currencySymbol, onCurrencyRepriced);
			}
			else
			{
				onCurrencyRepriced();
			}
		}

		/// <summary>
		/// Returns false while a change is running, which leaves that chain's fields untouched;
		/// otherwise it loads the shared fields that every later step reads.
		/// </summary>
		private bool InitializeToChangePriceList(EDPL estDataPriceList, PriceListKeyObject plKeyObj, PriceListKeyObject oldPLKeyObj, ZipCodeJurisdictions zipJurisdictions)
		{
			if (ChangingPriceList)
			{
				return false;
			}

			_estDataPriceList = estDataPriceList;
			_estData = estDataPriceList.ED;
			_priceList = estDataPriceList.PL;
			_plKeyObj = plKeyObj;
			_oldPLKeyObj = oldPLKeyObj;
			_zipCodeJurisdictions = zipJurisdictions;
			return true;
		}
		
		/// <summary>
		/// Clears several event subscriptions and releases the estimate references held in fields.
		/// </summary>
		public void CleanUp()
		{
			PriceListChangeAttempted = null;
			ShowMessage = null;
			RequestJurisdiction = null;
			RepriceProcess = null;
			RepriceCurrencyProcess = null;
			_estData = null;
			_estDataPriceList = null;
			_priceList = null;
		}

		/// <summary>
		/// Loads the checkpoint list only when a checkpoint code exists and differs from the
		/// current code; the callback runs in every case, and a null document leaves CheckPointPL
		/// unchanged.
		/// </summary>
		public void OpenCheckPointPriceList(EDPL estDataPriceList, Action onCheckPointPriceListOpened)
		{
			_estDataPriceList = estDataPriceList;
			_estData = _estDataPriceList.ED;
			if (_estData.ChkPntPLCode.Length == 0 || _estData.ChkPntPLCode == _estData.PLCode)
			{
				onCheckPointPriceListOpened();
				return;
			}

			EDPL.OpenPLDocAsync(_estData.ChkPntPLKeyObj, _estData.Xm8State, doc =>
				{
					if (doc == null)
					{
						onCheckPointPriceListOpened();
						return;
					}

					_estDataPriceList.CheckPointPL = new PriceList(doc);
					onCheckPointPriceListOpened();
				});
		}

		public void ChangePriceList(EDPL estDataPriceList, PriceListKeyObject plKeyObj, ZipCodeJurisdictions zipJurisdictions, JurisdictionList newJurisdiction = null)
		{
			// Captured before any step can overwrite it, because OnValidCurrency later assigns the
			// new key to the estimate.
			var oldPLKeyObj = estDataPriceList.ED.PLKeyObj;

			_newJurisdiction = newJurisdiction;
			if (!InitializeToChangePriceList(estDataPriceList, plKeyObj, oldPLKeyObj, zipJurisdictions))
			{
				return;
			}

			ChangingPriceList = true;
			// Same key as the current one: the list is only reloaded, and the estimate is not
			// marked Changed.
			if (_plKeyObj.CompareKeys(oldPLKeyObj) == 0)
			{
				if (_plKeyObj.IsNullOrEmpty())
				{
					OnPriceListChanged();
					return;
				}

				// Reports success with the reason whether or not the reload returned a list.
				_estDataPriceList.BaseXactOpenPriceListAsync(_plKeyObj, false, _estData.EstimateDoc.Prm.PLFilterSelection, (priceList, reason) =>
				{
					if (priceList == null)
					{
						OnPriceListChanged(reason);
						return;
					}
					// Checked because CleanUp nulls this field and may run while the load is
					// pending.
					if (_estDataPriceList != null)
					{
						_estDataPriceList.PL = priceList;
					}
					_priceList = priceList;
					OnPriceListChanged(reason);
				});
				return;
			}
			_estData.Changed = true;
			
			// An empty new key clears the list and flags the estimate to use taxable defaults.
			if (_plKeyObj.IsNullOrEmpty())
			{
				SetNoPriceList(() =>
				{
					_estData.EstimateDoc.Prm.UsingTaxableDefaultsPricelist = true;
					OnPriceListChanged();
				});
				return;
			}
			ValidateCurrencyForNewPriceList(OnValidCurrency, OnInvalidCurrency);
		}

		private void OnItemUnlocked(bool unlocked)
		{
		}

		/// <summary>
		/// Assigns the new key first, so RestrictToPriceList opens the new list rather than the old
		/// one.
		/// </summary>
		private void OnValidCurrency(CurrencyDoc currencyDoc, bool currencyReprice)
		{
			_currencyDoc = currencyDoc;
			_currencyReprice = currencyReprice;
			_estData.PLKeyObj = _plKeyObj;
			RestrictToPriceList(_estDataPriceList, restrict =>
			{
				// restrict is false only when the list did not load and the estimate still has a
				// code; after the user closes the message, the change falls back to no price list
				// and still finishes.
				if (!restrict && _estDataPriceList.PL == null)
				{
					MessageBoxInfo info = new MessageBoxInfo
					{
						ClosedEvent = delegate
						{
							SetNoPriceList(delegate
							{
								_estData.EstimateDoc.Prm.UsingTaxableDefaultsPricelist = true;
								FinishChangePriceList();
							});
						}
					};
					ShowMessageBox(MessageType.Yes, RS.PRICE_LIST_UNAVAILABLE(_plKeyObj?.Name), info);
				}
				else
				{
					// Records the list's trimmed assignment stamp before checking the modified
					// flag and moving on to the jurisdiction.
					_estData.EstimateDoc.Prm.PLStamp = _estDataPriceList.PL.PLDoc.PLInfo.AssignmentStamp.Trim();
					CheckPriceListModified(HandleJurisdiction);
				}
			});
		}

		/// <summary>
		/// The estimate still holds the old key here because OnValidCurrency never ran. When
		/// switching from list A, the estimate keeps A and a failure is reported; with no previous
		/// key, it is cleared to no price list before the failure is reported.
		/// </summary>
		private void OnInvalidCurrency(string reason)
		{
			if (!_estData.PLKeyObj.IsNullOrEmpty())
			{
				OnUnableToChangePriceList(reason);
			}
			else
			{
				SetNoPriceList(() =>
				{
					_estData.EstimateDoc.Prm.UsingTaxableDefaultsPricelist = true;
					OnUnableToChangePriceList(reason);
				});
			}
		}
		
		/// <summary>
		/// Re-reads the fields because RestrictToPriceList replaced PL, and fetches zip
		/// jurisdictions only when the caller supplied none and a list is loaded.
		/// </summary>
		private void HandleJurisdiction()
		{
			_priceList = _estDataPriceList.PL;
			_estData = _estDataPriceList.ED;
			if (_zipCodeJurisdictions == null && _priceList != null)
			{
				_estDataPriceList.GetZipJurisdictionsAsync(GotZipJurisdictions);
				return;
			}
			GotZipJurisdictions(_zipCodeJurisdictions);
		}

		/// <summary>
		/// Picks a jurisdiction in this order: the caller's preset, a user choice when there are
		/// several zip matches, the single zip match, the project default for this list, then the
		/// list's primary or only jurisdiction, and finally a user choice from the full list. Every
		/// branch reaches FinishChangePriceList, either directly or from a callback.
		/// </summary>
		private void GotZipJurisdictions(ZipCodeJurisdictions zipJurisdictions)
		{
			_zipCodeJurisdictions = zipJurisdictions;
			_estData = _estDataPriceList.ED;
			ProjDefaultsDoc projDefaults = _estData.Xm8State.ProjDefaults;

			int validJurisdictionCount = 0;
			if (_zipCodeJurisdictions != null && _zipCodeJurisdictions.Jurisdictions != null)
			{
				validJurisdictionCount = _zipCodeJurisdictions.Jurisdictions.Count;
			}

			if (_newJurisdiction != null)
			{
				SetJurisdiction(_newJurisdiction.Text, _newJurisdiction.JurisdictionId, _estDataPriceList);
			}
			else if (validJurisdictionCount > 1)
			{
				RetrieveJurisdiction((jurisdiction, jurisdictionId) =>
				{
					SetJurisdiction(jurisdiction, jurisdictionId, _estDataPriceList);
					FinishChangePriceList();
				}, reason =>
				{
					// When choosing fails, the reason is shown and the change still completes once
					// the box closes.
					var message = new MessageBoxInfo { ClosedEvent = (_, __) => FinishChangePriceList() };
					ShowMessageBox(MessageType.Yes, reason, message);
					
				}, zipJurisdictions);
				return;
			}
			else if (validJurisdictionCount == 1)
			{
				// The single entry is applied only if the loaded list defines it; otherwise the
				// estimate's jurisdiction stays as it was.
				string jurisdiction = _zipCodeJurisdictions.Jurisdictions.ToArray()[0];
				if (JurisdictionExists(jurisdiction))
				{
					_estData.EstimateDoc.Prm.SetJurisdiction(jurisdiction);
					// NoJurisdiction is cleared only when setting the jurisdiction produced a
					// non-empty value.
					if (!string.IsNullOrEmpty(_estData.EstimateDoc.Prm.Jurisdiction))
					{
						_estData.EstimateDoc.Prm.NoJurisdiction = false;
					}
				}
			}
			else if (_plKeyObj.CompareKeys(projDefaults.GetPLKey()) == 0 && projDefaults.PriceListJurisdiction.Length != 0)
			{
				_estData.EstimateDoc.Prm.SetJurisdiction(projDefaults.PriceListJurisdiction);
				string jurisdictionId = ((JurisdictionDoc)_priceList.PLDoc.Jurisdictions.Items.FirstOrDefault(jurisdiction => jurisdiction.Name == projDefaults.PriceListJurisdiction))?.PLId;
				_estData.EstimateDoc.Prm.JurisdictionId = jurisdictionId;
			}
			else
			{
				// With no primary or only jurisdiction, the user is asked; if that fails, the
				// change finishes without a jurisdiction.
				string primary = _priceList.PLDoc.Jurisdictions.GetPrimaryOrOnly();
				if (primary != null)
				{
					string jurisdictionId = ((JurisdictionDoc)_priceList.PLDoc.Jurisdictions.Items.FirstOrDefault(jurisdiction => jurisdiction.Name == primary))?.PLId;
					SetJurisdiction(primary, jurisdictionId, _estDataPriceList);
				}
				else
				{
					RetrieveJurisdiction((jurisdiction, jurisdictionId) =>
						{
							SetJurisdiction(jurisdiction, jurisdictionId, _estDataPriceList);
							FinishChangePriceList();
						}, reason => FinishChangePriceList());
					return;
				}
			}
			FinishChangePriceList();
		}

		/// <summary>
		/// Maps the RS.NONE1 display text to Strings.NoneString before applying it, then stores the
		/// ID separately.
		/// </summary>
		internal static void SetJurisdiction([CanBeNull] string jurisdiction, string jurisdictionId, [NotNull] EDPL edpl)
		{
			if (jurisdiction == RS.NONE1)
			{
				jurisdiction = Strings.NoneString;

			}
			edpl.ChangeJurisdiction(jurisdiction);
			edpl.ED.EstimateDoc.Prm.JurisdictionId = jurisdictionId;
		}

		/// <summary>
		/// Applies the new list's taxes and corrects category documents, writes the audit entry
		/// from the old name to the new one, then settles the checkpoint list. Each of the three
		/// branches ends in CheckPointPriceListHandled.
		/// </summary>
		private void FinishChangePriceList()
		{
			_priceList = _estDataPriceList.PL;
			if (_priceList != null)
			{
				_estDataPriceList.SetTaxesFromPL(_priceList, true);
				_estDataPriceList.CorrectInvalidCatDocs();
			}
			_estData.ProjectAuditTrailFromTo(AuditType.PriceListChanged, _oldPLKeyObj?.Name, _plKeyObj?.Name);

			if (_priceList != null && EDPL.SetCheckpointPLtoPL(_estData.Xm8State, _estData.EstimateDoc, _priceList.PLDoc.PLInfo.FendanexPricing))
			{
				CheckPriceListModified(CheckPointPriceListHandled);
			}
			else if (_estDataPriceList.CheckPointPL == null)
			{
				OpenCheckPointPriceList(_estDataPriceList, CheckPointPriceListHandled);
			}
			else
			{
				CheckPointPriceListHandled();
			}
		}

		/// <summary>
		/// A currency reprice goes straight to FinalizePriceListChanged and skips the reprice
		/// question. A currency with no reprice asks about repricing. With no currency change, the
		/// ID is taken from the loaded lists first.
		/// </summary>
		private void CheckPointPriceListHandled()
		{
			_estData.UserConfirmedEmptyPL = true;
			
			if (_currencyDoc != null)
			{
				if (_currencyReprice)
				{
					OnRepriceCurrencyProcess(_oldPLKeyObj, _currencyDoc.Symbol, FinalizePriceListChanged);
				}
				else
				{
					HandleRepriceEstimate();
				}
			}
			else
			{
				SetCurrencyID();
				HandleRepriceEstimate();
			}
		}

		/// <summary>
		/// Refreshes the sketch's take-off and grouping before the success outcome is raised.
		/// </summary>
		private void FinalizePriceListChanged()
		{
			if (_estData.EstimateDoc.SketchDocument != null)
			{
				_estData.EstimateDoc.SketchDocument.UpdateTakeOff();
				_estData.EstimateDoc.SketchDocument.UpdateGroupingBecauseHasConverted();
			}
			OnPriceListChanged();
		}
		
		/// <summary>
		/// Acts only when the estimate has items. A pending RepriceOnOpen is consumed, set to
		/// false, and reprices without asking; otherwise the user is asked. The reprice count is
		/// ignored.
		/// </summary>
		private void HandleRepriceEstimate()
		{
			if (_estData == null)
			{
				Log.WriteLog(LogLevel.IMPORTANT, "Tried handling reprice estimate from price list changer without an estData.");
				return;
			}
			if (_estData.EstimateDoc.EmbeddedPL.SumItems.Items.Count > 0)
			{
				if (_estData.EstimateDoc.Info.RepriceOnOpen)
				{
					_estData.EstimateDoc.Info.RepriceOnOpen = false;
					OnRepriceProcess(false, repriceCount => FinalizePriceListChanged());
				}
				else
				{
					AskShouldRepriceEstimate(false, yesAnswer =>
					{
						if (yesAnswer)
						{
							OnRepriceProcess(false, repriceCount => FinalizePriceListChanged());
						}
						else
						{
							FinalizePriceListChanged();
						}
					});
				}
			}
			else
			{
				FinalizePriceListChanged();
			}
		}

		/// <summary>
		/// The checkpoint list takes precedence: with CheckPointPL currency 3 and PL currency 5 the
		/// result is 3, and with neither list loaded it is 0.
		/// </summary>
		private void SetCurrencyID()
		{
			int currencyId = 0;
			if (_estDataPriceList.CheckPointPL != null)
			{
				currencyId = _estDataPriceList.CheckPointPL.PLDoc.PLInfo.Currency;
			}
			else if (_estDataPriceList.PL != null)
			{
				currencyId = _estDataPriceList.PL.PLDoc.PLInfo.Currency;
			}

			_estData.EstimateDoc.Info.Currency = currencyId;
		}

		/// <summary>
		/// Applies the non-sales taxes and refreshes the modified flag before prompting; the only
		/// caller passes false, so the EW2_PL_REPRICE text is shown.
		/// </summary>
		private void AskShouldRepriceEstimate(bool modifiedPriceList, Action<bool> onAnswer)
		{
			_estDataPriceList.SetTaxesExceptSalesFromPL(_priceList);
			CheckPriceListModified(()=>
			{
				string message = RS.EW2_PL_MOD_REPRICE(_plKeyObj?.Name);
				if (!modifiedPriceList)
				{
					message = RS.EW2_PL_REPRICE(_plKeyObj?.Name);
				}
				MessageBoxInfo msgBoxInfo = new MessageBoxInfo
				{
					ClosedEvent = (result, model) => SysAction.RunAction(onAnswer, result == Result.Yes)
				};
				ShowMessageBox(MessageType.YesNo, message, msgBoxInfo);
			});
		}

		/// <summary>
		/// With IgnorePLCheck set, nothing is cleared and onComplete runs at once. Otherwise the
		/// checkpoint is settled, then the key, jurisdiction and stamp are cleared before the
		/// now-empty key is opened.
		/// </summary>
		private void SetNoPriceList(Action onComplete)
		{
			if (_estDataPriceList.IgnorePLCheck)
			{
				SysAction.RunAction(onComplete);
				return;
			}

			UpdateCheckPointForNoPriceList(() =>
			{
				_estData.PLKeyObj = null;
				_estData.EstimateDoc.Prm.SetJurisdiction(string.Empty);
				_estData.EstimateDoc.Prm.PLStamp = string.Empty;
				// _priceList still holds the outgoing list here, so the sales taxes come from that
				// list.
				if (_priceList != null)
				{
					_estDataPriceList.SetSalesTaxesFromPL(_priceList, true);
				}
				RestrictToPriceList(_estDataPriceList, restricted =>
				{
					// onComplete runs before the empty audit entry is written.
					SysAction.RunAction(onComplete);
					_estData.ProjectAuditTrailFromTo(AuditType.PriceListChanged, string.Empty, string.Empty);
				});
			});
		}

		/// <summary>
		/// Drops the checkpoint key when any of the listed conditions holds; otherwise it checks
		/// whether the key still exists and continues whatever the answer.
		/// </summary>
		private void UpdateCheckPointForNoPriceList(Action checkPointUpdated)
		{
			if ((_estData.ChkPntPLCode.Length == 0) || (_estDataPriceList.CanChangeCheckPointPriceList && !_estData.EstimateDoc.Info.IsAsgn()) || _estDataPriceList.CheckPointPL == null || (_estDataPriceList.PL != null && _priceList.PLDoc.PLInfo.Name == _estDataPriceList.CheckPointPL.PLDoc?.PLInfo.Name))
			{
				_estData.ChkPntPLKeyObj = null;
				checkPointUpdated();
			}
			else
			{
				_estDataPriceList.ED.ChkPntPLKeyObj.ExistsAsync(exists => checkPointUpdated());
			}
		}

		/// <summary>
		/// Opens the estimate's current key and stores the result even when it is null. Sales taxes
		/// are set only when there is no burden accumulator or no sales taxes, while fees are
		/// always refreshed. The result is true when a list loaded or the code is blank, so an
		/// empty code with no list gives true.
		/// </summary>
		public void RestrictToPriceList(EDPL estDataPriceList, Action<bool> onPriceListRestricted)
		{
			_estDataPriceList = estDataPriceList;
			_estData = _estDataPriceList.ED;
			_estDataPriceList.BaseXactOpenPriceListAsync(_estData.PLKeyObj, false, _estDataPriceList.ED.EstimateDoc.Prm.PLFilterSelection, (priceList, reason) =>
			{
				_estDataPriceList.PL = priceList;

				if (_estDataPriceList.PL != null)
				{
					if (_estData.EstimateDoc.Prm.BurdenTaxesAccum == null || _estData.EstimateDoc.Prm.SalesTaxes.Count == 0)
					{
						_estDataPriceList.SetSalesTaxesFromPL(_estDataPriceList.PL, true);
					}
					_estDataPriceList.SetPLFeesFromPL(_estDataPriceList.PL);
				}

				SysAction.RunAction(onPriceListRestricted, _estDataPriceList.PL != null || string.IsNullOrWhiteSpace(_estData.PLCode));
			});
		}

		private void RetrieveJurisdiction(Action<string, string> onJurisdictionSelected, Action<string> onNoJurisdictionSelected, ZipCodeJurisdictions existingJurisdictions = null)
		{
			// Set before the check, so it holds even when the price list has no jurisdictions.
			_estData.UserConfirmedEmptyJuris = true;
			if (!JurisdictionsExistInPriceList())
			{
				onNoJurisdictionSelected(RS.EW2_NO_JURIS(_estData.PLCode));
				return;
			}
			
			Action<JurisdictionList> jurisdictionSelected = delegate (JurisdictionList list)
			{
				string jurisdiction = string.Empty;
				if (list != null)
				{
					// Converts the displayed text back to the stored description; an empty result
					// or the none string marks the estimate as having no jurisdiction.
					jurisdiction = _estData.Translator.SalesTaxDescFromDisplay(list.Text, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased);
					_estData.EstimateDoc.Prm.NoJurisdiction = (jurisdiction.Length == 0 || jurisdiction == Strings.NoneString);
				}		
				// A null list yields an empty jurisdiction and a null ID.
				onJurisdictionSelected(jurisdiction, list?.JurisdictionId);
			};

			if (existingJurisdictions == null)
			{
				OnRequestJurisdiction(jurisdictionSelected);
			}
			else
			{
				OnRequestJurisdictionFromExistingList(existingJurisdictions, jurisdictionSelected);
			}
		}
		
		/// <summary>
		/// Reads the item for the estimate's current key; a missing item leaves the previous
		/// PriceListModified value, and UpdateComplete runs in either case.
		/// </summary>
		private void CheckPriceListModified(Action UpdateComplete)
		{
			_estData.PLKeyObj.GetItemAsync(plItem =>
			{
				if (plItem != null)
				{
					_estData.EstimateDoc.Prm.PriceListModified = plItem.Modified;
				}
				UpdateComplete();
			});
		}

		private void ShowMessageBox(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoId = MessageBoxAutoId.Default)
		{
			if (ShowMessage != null)
			{
				ShowMessage(type, message, info, autoId);
			}
		}

		/// <summary>
		/// An empty key is invalid. A missing item gives currency -1, which GetCurrencyDoc resolves
		/// to entry 0. With no checkpoint code, or a missing checkpoint item, the list's currency
		/// is compared with itself.
		/// </summary>
		private void ValidateCurrencyForNewPriceList(Action<CurrencyDoc, bool> onCurrencyValidated, Action<string> onCurrencyInvalidated)
		{
			if (_plKeyObj.IsNullOrEmpty())
			{
				SysAction.RunAction(onCurrencyInvalidated, RS.COULD_NOT_GET_OR_LOAD_PRICE_LIST(""));
				return;
			}
			_plKeyObj.GetItemAsync(plItem =>
			{
				int plCurrency = (plItem != null) ? plItem.CurrencyID : -1;
				if (string.IsNullOrEmpty(_estDataPriceList.ED.ChkPntPLCode))
				{
					CheckCurrencies(plCurrency, plCurrency, onCurrencyValidated, onCurrencyInvalidated);
				}
				else
				{
					_estDataPriceList.ED.ChkPntPLKeyObj.GetItemAsync(chkPntPLItem =>
					{
						int chkPntPLCurrency = plCurrency;
						if (chkPntPLItem != null)
						{
							chkPntPLCurrency = chkPntPLItem.CurrencyID;
						}
						CheckCurrencies(plCurrency, chkPntPLCurrency, onCurrencyValidated, onCurrencyInvalidated);
					});
				}
			});
		}

		/// <summary>
		/// Example: list currency 2, estimate currency 1, items present and both currencies known
		/// gives a Yes/No prompt, and Yes calls valid(doc for 2, true). With estimate currency 0,
		/// the doc for 2 is kept unless its symbol matches the current culture's symbol, in which
		/// case it is null. Equal currencies give valid(null, false).
		/// </summary>
		private void CheckCurrencies(int plCurrency, int cpCurrency, Action<CurrencyDoc, bool> valid, Action<string> invalid)
		{
			bool currencyReprice = false;
			CurrencyDoc currencyDoc = null;
			CurrencyDoc currencyDoc2;
			CurrencyInfoDoc currencyInfo = _estData.Xm8State.CurrencyInfo;
			bool estimateHasItems = _estData.EstimateDoc.EmbeddedPL.SumItems.Items.Count > 0;
			int estCurrency = _estData.EstimateDoc.Info.Currency;
			if (!CurrencyDoc.IsValidForPaste(plCurrency, cpCurrency))
			{
				invalid(RS.CURRENCY_CHK_MATCH);
			}
			else
			{
				if (plCurrency != estCurrency)
				{
					currencyDoc = GetCurrencyDoc(plCurrency, currencyInfo);
					if (plCurrency != 0 && estCurrency != 0)
					{
						if (estimateHasItems)
						{
							currencyDoc2 = GetCurrencyDoc(estCurrency, currencyInfo);
							if (!(currencyDoc.IsUnknown || currencyDoc2.IsUnknown))
							{
								MessageBoxInfo info = new MessageBoxInfo
								{
									ClosedEvent = delegate (Result result, object model)
									{
										if (result == Result.Yes)
										{
											valid(currencyDoc, true);
										}
										else
										{
											// Answering No reports failure with an empty reason.
											invalid(string.Empty);
										}
									}
								};
								ShowMessageBox(MessageType.YesNo, RS.CURRENCY_CHANGE(_plKeyObj?.Name, currencyDoc.Description, currencyDoc2.Description), info);
								return;
							}
							currencyReprice = true;
						}
					}
					else if (currencyDoc != null && CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol == currencyDoc.Symbol)
					{
						currencyDoc = null;
					}
				}
				valid.Invoke(currencyDoc, currencyReprice);
			}
		}

		/// <summary>
		/// Falls back to the entry for ID 0 when the ID is not found.
		/// </summary>
		private static CurrencyDoc GetCurrencyDoc(int currency, CurrencyInfoDoc currencyInfo)
		{
			if (!currencyInfo.Currencies.Get(currency, out var doc))
			{
				currencyInfo.Currencies.Get(0, out doc);
			}
			return doc;
		}
		
		/// <summary>
		/// False whenever no price list is loaded.
		/// </summary>
		public bool JurisdictionExists(string jurisdiction)
		{
			if (_estDataPriceList.PL == null || !_estDataPriceList.PL.PLDoc.Jurisdictions.Get(jurisdiction, out IJurisdictionDoc doc))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires a loaded list with at least one jurisdiction; RetrieveJurisdiction reports
		/// EW2_NO_JURIS otherwise.
		/// </summary>
		private bool JurisdictionsExistInPriceList()
		{
			return _estDataPriceList.PL != null && _estDataPriceList.PL.PLDoc.Jurisdictions.Items.Count > 0;
		}
	}
}
