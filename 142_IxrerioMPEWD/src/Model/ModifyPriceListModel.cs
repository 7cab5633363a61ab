/*
 * Checks one estimate line item against a price list and, after yes/no prompts, writes the
 * estimate's unit, pricing attributes, activities or a whole new item into that list and saves it.
 * CheckItemInPriceListAsync is the entry point: it skips items that are never checked, locks and
 * loads the list through GetPLForEditingAsync when none is held, then passes the item to
 * DoLineItem, which branches into the not-found path or a chain of found-item steps. Every step
 * reports through a callback, so each continuation is handed down instead of returned. The _locked
 * and _changed fields are shared across the chain: prompts and inserts set _changed, and
 * DoneEditingPL reads both to decide whether to save before it releases the lock.
 */
using System;

using Core.Data;
using Core.Sys;
using Core.Interface.ITables;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
	/// <summary>
	/// Summary description for ModifyPriceListModel.
	/// </summary>
	public class ModifyPriceListModel : IModel
	{
		/// <summary>
		/// Caches the state and price list table reached through the given EDPL; the warning and
		/// yes/no callbacks are the only way errors and prompts reach the user.
		/// </summary>
		public ModifyPriceListModel( [NotNull] Action<string> warning, [NotNull] Action<string, Action<bool>> yesNoQuestion, [NotNull] EDPL edpl )
		{
			_warning = warning;
			_yesNoQuestion = yesNoQuestion;
			_edpl = edpl;
			_xm8State = edpl.ED.Xm8State;
			_plTable = _xm8State.Xm8Tables.PriceList;
		}

		/// <summary>
		/// Drops the references to the EDPL, state and table, so this instance is not for use
		/// afterwards.
		/// </summary>
		public void CleanUp()
		{
			_edpl = null;
			_xm8State = null;
			_plTable = null;
		}

		#region PROCESS ITEM WITH PROMPTS

		readonly Action<string> _warning;
		readonly Action<string, Action<bool>> _yesNoQuestion;

		public bool PriceListSaved { get; private set; }

		/// <summary>
		/// Code of the price list that is locked, loaded and saved; set by
		/// CheckItemInPriceListAsync.
		/// </summary>
		string _plCode;
		string _reason;

		/// <summary>
		/// _locked is true while this model holds the modify lock; _changed is true once a prompt
		/// answer or insert has altered the loaded list, and it decides in DoneEditingPL whether a
		/// save is requested.
		/// </summary>
		bool _locked;
		bool _changed;

		EDPL _edpl;

		/// <summary>
		/// Reads and writes the list through the EDPL, so a list loaded here stays on that shared
		/// object and a later check reuses it instead of locking again.
		/// </summary>
		[CanBeNull]
		PriceList PL
		{
			get
			{
				return _edpl.PL;
			}
			set
			{
				_edpl.PL = value;
			}
		}

		IXm8State _xm8State;
		IPriceList _plTable;
		/// <summary>
		/// When false, FinishDoItemFound skips all activity comparisons.
		/// </summary>
		bool _promptForPLActPriceChange;

		internal string Caption { get; private set; }

		static void RunAction( Action action )
		{
			if( action != null )
			{
				action.Invoke();
			}
		}

		/// <summary>
		/// Takes a modify lock on _plCode and, if it is granted, loads the document into PL. The
		/// callback gets (loaded, reason, true): a failed load releases the lock again, and a list
		/// with either protection flag still loads but comes back with a read-only reason. A
		/// refused lock reports the lock holders in the error text.
		/// </summary>
		void GetPLForEditingAsync( Action<bool, string, bool> onComplete )
		{
			_xm8State.Xm8Tables.PriceList.LockAsync( _plCode, LockTypeEnum.Modify, null, delegate( bool successful, string[] lockedBy )
			{
				_locked = successful;
				if( successful )
				{
					// A fresh lock starts with no pending edits.
					_changed = false;
					_xm8State.Xm8Tables.PriceList.SelectDocAsync( _plCode, delegate( PLDoc plDoc, string reason )
					{
						bool loaded = string.IsNullOrEmpty( reason );
						if( loaded )
						{
							if( plDoc.PLInfo.FendanexPricing ||
									plDoc.PLInfo.ProtectModify )
							{
								reason = RS.EWD2_PL_READ_ONLY;
							}
							PL = new PriceList( plDoc );
						}
						else
						{
							_plTable.Unlock( _plCode );
							_locked = false;
						}
						onComplete( loaded, reason, true );
					} );
					return;
				}

				string lockedByStr = string.Join( ", ", lockedBy ) + "'";
				string error = RS.EWD2_CANT_GET_MODIFY_LOCK( lockedByStr );

				onComplete( false, error, true );
			} );
		}

		/// <summary>
		/// Ends an edit session. Without a lock it only reports whether nothing is pending. With
		/// one, when commit is true and the list changed, it stamps the modified time and user on
		/// the document and requests the save; in every locked case it then unlocks.
		/// </summary>
		bool DoneEditingPL( bool commit, ref string reason )
		{
			if( !_locked )
			{
				return !_changed;
			}

			bool result = true;
			if( commit && _changed )
			{
				string resultsReason = string.Empty;
				// The stamp is set before saving so CheckItemInPriceListAsync can copy it into the
				// estimate afterwards.
				PL.PLDoc.PLInfo.Modified = new XWDateTime( true );
				PL.PLDoc.PLInfo.User = _xm8State.UserCode;
				_xm8State.Xm8Tables.PriceList.AddOrUpdateDocAsync( true, _plCode, PL.PLDoc, delegate( bool success )
				{
					if( !success )
					{
						resultsReason = RS.EWD2_CANT_SAVE_PL;
						result = false;
					}
				} );
				reason = resultsReason;
			}

			_plTable.Unlock( _plCode );
			_locked = false;
			return result;
		}

		void Initialize( string code )
		{
			_plCode = code;
			_reason = "";
		}

		protected void ShowError( string error )
		{
			_warning.RunAction( error );
		}

		/// <summary>
		/// Puts a transfer item into PL under the header of the existing cat/sel item, or with no
		/// header when that item is absent. Returns false only when PutToPL throws
		/// PutToPLAbortedException, leaving _changed as it was.
		/// </summary>
		bool InsertPLItem( string cat, string sel,
				TransferItemDoc xferItem, DuplicateResolution duplicateResolutionFunction )
		{
			bool result = false;
			try
			{
				// Sel is read before PutToPL, so the lookup afterwards uses the selector as it was
				// passed in to decide _changed.
				string tmpSel = xferItem.Sel;
				ItemDoc item;
				HeaderDoc header = null;
				if( PL.GetItem( cat, sel, out item ) )
				{
					item.GetParentHeader( out header );
				}

				xferItem.PutToPL( PL, header, duplicateResolutionFunction );
				result = true;

				_changed = PL.GetItem( cat, tmpSel, out item );
			}
			catch( PutToPLAbortedException )
			{
			}
			return result;
		}

		/// <summary>
		/// Entry point. onUpdateComplete gets (true, null) for items that are skipped, (true, PL)
		/// after a check whose session closed cleanly, and (false, null) after an error has been
		/// shown.
		/// </summary>
		public void CheckItemInPriceListAsync( string code, TransferItemDoc item, EstData estData,
				bool promptForPLActPriceChange,
				Action<bool, PriceList> onUpdateComplete )
		{
			Caption = RS.EWD2_CHANGE_PL_ITEM;
			_plCode = code;
			_promptForPLActPriceChange = promptForPLActPriceChange;

			if( item == null ||
				item.Homeowner ||
				item.PriceNote.Length > 0 ||
				item.IsFromMIL ||
				item.Act == "M" ||
				item.Act == "I" )
			{
				onUpdateComplete.RunAction( true, null );
				return;
			}

			// Estimates that apportion soft costs skip the check.
			if( estData.Prm.ApportionSoftCosts )
			{
				onUpdateComplete.RunAction( true, null );
				return;
			}

			// Also skipped when estimates can be created from MIL, unless this is a post add-on.
			if( estData.Xm8State.IsAvailable( AvailableEnum.CreateEstFromMil ) && !estData.Prm.IsPostAddon )
			{
				onUpdateComplete.RunAction( true, null );
				return;
			}

			string reason = "";

			string messagePrefix = RS.ERROR_CHECKING_PRICE_LIST_ITEM;
			// When no list is loaded yet, the lock and load start here. The item check runs again
			// once that request has finished.
			if( PL == null )
			{
				GetPLForEditingAsync( delegate( bool success, string resultReason, bool stuff )
				{
					if( !success )
					{
						ShowError( RS.EWD2_REASON( messagePrefix, resultReason ) );
						onUpdateComplete.RunAction( false, null );
						return;
					}
					// A read-only reason releases the lock at once; the recursive call then finds
					// the loaded list with its protection flags set and returns through the skip
					// branch below.
					if( !string.IsNullOrEmpty( resultReason ) )
					{
						DoneEditingPL( false, ref reason );
					}
					CheckItemInPriceListAsync( code, item, estData, promptForPLActPriceChange, onUpdateComplete );
				} );
				return;
			}
			else if( PL.PLDoc.PLInfo.FendanexPricing || PL.PLDoc.PLInfo.ProtectModify )
			{
				onUpdateComplete.RunAction( true, null );
				return;
			}

			bool result = true;

			// Only NoDifference keeps result true. IdleTimeout sets it false but still falls
			// through, so DoneEditingPL unlocks without saving and the caller still gets (true,
			// PL); every other status releases the lock, shows the warning and stops.
			DoLineItem( item, estData, delegate( ErrorStatus status, string warning )
			{
				if( status != ErrorStatus.NoDifference )
				{
					result = false;

					if( status != ErrorStatus.IdleTimeout )
					{
						DoneEditingPL( false, ref reason );
						ShowError( RS.EWD2_REASON( messagePrefix, warning ) );
						onUpdateComplete.RunAction( false, null );
						return;
					}
				}
				if( DoneEditingPL( result, ref reason ) )
				{
					// Keeps the estimate's PriceListModified equal to the list's stamp, which
					// DoneEditingPL refreshed when it saved.
					if( estData.Prm.PriceListModified != PL.PLDoc.PLInfo.Modified )
					{
						estData.Prm.PriceListModified = PL.PLDoc.PLInfo.Modified;
					}

					onUpdateComplete.RunAction( true, PL );
				}
				else
				{
					ShowError( RS.EWD2_REASON( messagePrefix, reason ) );
					onUpdateComplete.RunAction( false, null );
				}
				// Reset so the next item starts with no pending edits.
				_changed = false;
			} );
		}

		/// <summary>
		/// A yes re-runs GetPLForEditingAsync and forwards its result, so the third argument is
		/// true and the first tells whether lock and load succeeded. A no reports (true, null,
		/// false) without touching the lock.
		/// </summary>
		protected void AskQuestion( string question, Action<bool, string, bool> OnComplete )
		{
			_yesNoQuestion.RunAction( question, delegate( bool result )
			{
				if( result )
				{
					GetPLForEditingAsync( OnComplete );
				}
				else
				{
					OnComplete( true, null, false );
				}
			} );
		}

		/// <summary>
		/// Passed to MatchInPLAsync as the add handler; it throws InvalidOperationException naming
		/// the component code.
		/// </summary>
		static void AddComponentToPL( TransferComponentDoc xferCmp, Action<bool> OnComplete )
		{
			throw new InvalidOperationException( "Please provide Fendanex details on how you added component " + xferCmp.Code + " to the new item.\r\n" +
					"Component " + xferCmp.Code + " does not exist in priceList." );
		}

		/// <summary>
		/// Passed as the modify handler; it reports success and changes nothing.
		/// </summary>
		static void ModifyComponentInPL( TransferComponentDoc xferCmp, ItemFlags matchResults, bool priceDifference, Action<bool> onComplete )
		{
			onComplete( true );
		}

		/// <summary>
		/// Blank selectors, MISC, activity F and items that come from a component report
		/// NoDifference with no lookup. Otherwise the item is read from PL as the estimate would
		/// use it; Failure or IdleTimeout is reported with a generic message, ItemNotFound goes to
		/// the add path and any other status to the compare path.
		/// </summary>
		void DoLineItem( TransferItemDoc item, EstData estData, Action<ErrorStatus, string> OnComplete )
		{
			string plSel = item.Sel.Trim();
			if( plSel.Length == 0 || plSel == "MISC" || item.Act == "F" || item.FromComponent )
			{
				OnComplete.RunAction( ErrorStatus.NoDifference, string.Empty );
				return;
			}

			TransferItemDoc plItem = TransferItemDoc.Create();
			ErrorStatus status = plItem.GetFromPLAsUsedInEstimate( _xm8State, estData, PL, 0, item.Cat, item.Sel, item.Act, ItemFlags.All );
			if( status == ErrorStatus.Failure || status == ErrorStatus.IdleTimeout )
			{
				OnComplete.RunAction( status, RS.EWD2_CANT_GET_FROM_PL );
				return;
			}
			else if( status == ErrorStatus.ItemNotFound )
			{
				DoItemNotFound( item, OnComplete );
			}
			else
			{
				DoItemFound( item, plItem, OnComplete );
			}
		}

		/// <summary>
		/// Offers to add the missing item. On yes, its components are matched into PL first, then
		/// its category is inserted or refreshed and the item inserted, keeping any duplicate
		/// already present. A no leaves the list alone and reports NoDifference.
		/// </summary>
		void DoItemNotFound( TransferItemDoc estItem, Action<ErrorStatus, string> OnComplete )
		{
			string code = Item.BuildCode( estItem.Cat, estItem.Sel );
			string displayCode = _xm8State.Translator.ItemCodeToDisplay( code );
			string question = RS.EWD2_DO_YOU_WANT_TO_ADD + " '" + displayCode + "' " + RS.EWD2_TO_THE_PL;
			AskQuestion( question, delegate( bool accepted, string failreason, bool answerYes )
			{
				if( !accepted )
				{
					OnComplete( ErrorStatus.Failure, failreason );
				}
				else if( answerYes )
				{
					// The container creates its component list on first use, so the match always
					// runs and reports through OnComplete.
					if( estItem.Container.Components != null )
					{
						estItem.Container.Components.MatchInPLAsync( AddComponentToPL, ModifyComponentInPL, PL, matched =>
							{
								if( !matched )
								{
									OnComplete( ErrorStatus.Failure, _reason );
									return;
								}

								// Items with an empty category code skip the category step.
								if( estItem.Cat.Length != 0 )
								{
									InsertReplacePLCategory( estItem.CatDoc );
								}

								if( !InsertPLItem( estItem.Cat, estItem.Sel, estItem,
										AddItemDuplicate ) )
								{
									OnComplete( ErrorStatus.Failure, failreason );
									return;
								}

								OnComplete( ErrorStatus.NoDifference, string.Empty );
							} );
					}
				}
				else
				{
					OnComplete( ErrorStatus.NoDifference, string.Empty );
				}
			} );
		}

		/// <summary>
		/// Refills an existing category with the same code from the transfer data, or adds a new
		/// one; either way the list counts as changed.
		/// </summary>
		void InsertReplacePLCategory( TransferCategoryDoc xferCat )
		{
			CategoryDoc plCat;
			if( PL.PLDoc.Categories.Get( xferCat.Code, out plCat ) )
			{
				xferCat.FillPLCat( PL, plCat );
			}
			else
			{
				plCat = new CategoryDoc();
				xferCat.FillPLCat( PL, plCat );
				PL.PLDoc.Categories.Add( plCat );
			}
			_changed = true;
		}

		static DuplicateResolutionAnswer AddItemDuplicate( DuplicateException e )
		{
			return DuplicateResolutionAnswer.UseOriginal;
		}

		/// <summary>
		/// Compares the found item with the estimate in stages: unit here, OP and tax flags in
		/// ContinueDoItemFound, then activities and the write-back in FinishDoItemFound. A stage
		/// asks only when its values differ, and a yes copies the estimate's value into plItem and
		/// sets _changed.
		/// </summary>
		void DoItemFound( TransferItemDoc estItem, TransferItemDoc plItem, Action<ErrorStatus, string> OnComplete )
		{
			string code = Item.BuildCode( estItem.Cat, estItem.Sel );
			string itemString = RS.EWD2_FOR_ITEM + " '" + _xm8State.Translator.ItemCodeToDisplay( code ) + "': ";

			if( estItem.Unit != plItem.Unit )
			{
				string hmmm = itemString + RS.EWD2_UNIT_DIFFERS_FROM_PL;

				AskQuestion( hmmm, ( bool tableLocked, string failReason, bool isYes ) =>
					{
						if( !tableLocked )
						{
							OnComplete( ErrorStatus.Failure, failReason );
							return;
						}

						if( isYes )
						{
							plItem.Unit = estItem.Unit;
							_changed = true;
						}

						ContinueDoItemFound( estItem, plItem, itemString, OnComplete );
					} );

				return;
			}

			ContinueDoItemFound( estItem, plItem, itemString, OnComplete );
		}

		void ContinueDoItemFound( TransferItemDoc estItem, TransferItemDoc plItem, string itemString,
				Action<ErrorStatus, string> OnComplete )
		{
			if( estItem.OPable != plItem.OPable || estItem.Taxable != plItem.Taxable )
			{
				string question = itemString + RS.EWD2_PRICE_ATTR_DIFFER_FROM_PL;

				AskQuestion( question, ( bool accepted, string failReason, bool isYes ) =>
					{
						if( !accepted )
						{
							OnComplete( ErrorStatus.Failure, failReason );
							return;
						}

						if( isYes )
						{
							plItem.RawOPable = estItem.OPable;
							plItem.Taxable = estItem.Taxable;
							_changed = true;
						}

						FinishDoItemFound( estItem, plItem, OnComplete );
					} );

				return;
			}

			FinishDoItemFound( estItem, plItem, OnComplete );
		}

		/// <summary>
		/// When anything changed, plItem is repriced from its components at the lookup's unit-price
		/// decimal places, RecomputeLabBur runs, and the item is put back under its existing
		/// header, replacing the duplicate; if PL no longer has the item, nothing is written.
		/// </summary>
		void FinishDoItemFound( TransferItemDoc estItem, TransferItemDoc plItem, Action<ErrorStatus, string> OnComplete )
		{
			Action<bool, string> onActivitiesDone = ( bool accepted, string failReason ) =>
				{
					if( !accepted )
					{
						OnComplete( ErrorStatus.Failure, failReason );
						return;
					}

					if( _changed )
					{
						plItem.RepriceFromComponents( _edpl.ED.QuickLookup.UnitPriceDecPlaces );
						plItem.RecomputeLabBur( PL );
						ItemDoc item;
						if( PL.GetItem( plItem.Cat, plItem.Sel, out item ) )
						{
							HeaderDoc header;
							item.GetParentHeader( out header );

							DuplicateResolution dupFunc = DuplicateItem;
							plItem.PutToPL( PL, header, dupFunc );
						}
					}

					OnComplete( ErrorStatus.NoDifference, string.Empty );
				};

			if( _promptForPLActPriceChange )
			{
				DoActivities( estItem, plItem, onActivitiesDone );

				return;
			}

			onActivitiesDone( true, string.Empty );
		}

		static DuplicateResolutionAnswer DuplicateItem( DuplicateException e )
		{
			return DuplicateResolutionAnswer.Replace;
		}

		/// <summary>
		/// Compares one activity. An estimate activity with exactly one assembly is left alone. A
		/// non-zero estimate activity missing from PL may be added; when both exist and Match
		/// reports any differing field, PL's copy may be replaced. Every other case, including an
		/// activity only in PL, completes without a question.
		/// </summary>
		void DoActivity( string act, TransferItemDoc estItem, TransferItemDoc plItem, Action<bool, string> OnComplete )
		{
			TransferItemActivityDoc estItemAct = estItem.FindActivity( act );
			string reason = String.Empty;

			if( estItemAct != null && estItemAct.ItemAssemblies.Count == 1 )
			{
				OnComplete( true, reason );
				return;
			}

			TransferItemActivityDoc plItemAct = plItem.FindActivity( act );

			string code = Item.BuildCode( estItem.Cat, estItem.Sel );
			string itemStr = _xm8State.Translator.ItemCodeToDisplay( code );
			if( ( estItemAct != null || plItemAct != null ) )
			{
				if( ( estItemAct != null && !estItemAct.AllZero && plItemAct == null ) )
				{
					{
						string hmmm4 = RS.EWD2_ACTIVITY + " '" + act + "' " + RS.EWD2_NOT_IN_PL_FOR_ITEM + " '" + itemStr + "'.  "
								+ RS.EWD2_ADD_ACT_TO_PL_ITEM;

						AskQuestion( hmmm4, ( bool accepted, string failReason, bool isYes ) =>
							{
								if( !accepted )
								{
									OnComplete( false, failReason );
									return;
								}

								if( isYes )
								{
									plItem.ItemActivities.AddFromOtherContainer( estItemAct );
									_changed = true;
								}
								OnComplete( true, reason );
							} );

						return;
					}
				}
				else if( ( estItemAct != null && plItemAct != null ) && ( estItemAct.Match( plItemAct, ItemFlags.PriceItemsMatchFields, estItem.Homeowner ) != ItemFlags.AllEqual ) )
				{
					{
						string hmmm4 = RS.EWD2_ACTIVITY + " '" + act + "' " + RS.EWD2_DIFFERENT_IN_PL_FOR_ITEM + " '" + itemStr + "'.  " +
								RS.EWD2_REPLACE_ACT_IN_PL;
						AskQuestion( hmmm4, ( bool accepted, string failReason, bool isYes ) =>
						{
							if( !accepted )
							{
								OnComplete( false, failReason );
								return;
							}

							if( isYes )
							{
								plItem.ItemActivities.Remove( act );
								plItem.ItemActivities.AddFromOtherContainer( estItemAct );
								_changed = true;
							}

							OnComplete( true, reason );
						} );

						return;
					}
				}
			}

			OnComplete( true, reason );
		}

		/// <summary>
		/// Walks the activities implied by Act: "&amp;" checks "+" then "-", "+" or "-" checks only
		/// that one, and any other code is checked under its own value. For Act "&amp;",
		/// DoActivity("+") runs, then DoActivity("-"), and FinishDoActivities stops because
		/// activityAlreadyProcessed is true.
		/// </summary>
		void DoActivities( TransferItemDoc estItem, TransferItemDoc plItem, Action<bool, string> OnComplete )
		{
			// Gives the PL item an activity list so activities can be added to it.
			if( plItem.ItemActivities == null )
			{
				plItem.SetActList();
			}

			bool isAmpersandItem = estItem.Act == "&";

			if( isAmpersandItem || estItem.Act == "+" )
			{
				DoActivity( "+", estItem, plItem, ( bool accepted, string failReason ) =>
					{
						if( !accepted )
						{
							OnComplete( false, failReason );
							return;
						}

						ContinueDoActivities( isAmpersandItem, true, estItem, plItem, OnComplete );
					} );

				return;
			}

			ContinueDoActivities( false, false, estItem, plItem, OnComplete );
		}

		void ContinueDoActivities( bool isAmpersandItem, bool activityAlreadyProcessed,
				TransferItemDoc estItem, TransferItemDoc plItem, Action<bool, string> OnComplete )
		{
			if( isAmpersandItem || estItem.Act == "-" )
			{
				activityAlreadyProcessed = true;

				DoActivity( "-", estItem, plItem, ( bool accepted, string failReason ) =>
					{
						if( !accepted )
						{
							OnComplete( false, failReason );
							return;
						}

						FinishDoActivities( activityAlreadyProcessed, estItem, plItem, OnComplete );
					} );

				return;
			}

			FinishDoActivities( activityAlreadyProcessed, estItem, plItem, OnComplete );
		}

		void FinishDoActivities( bool activityAlreadyProcessed, TransferItemDoc estItem,
				TransferItemDoc plItem, Action<bool, string> OnComplete )
		{
			if( !activityAlreadyProcessed )
			{
				DoActivity( estItem.Act, estItem, plItem, OnComplete );
				return;
			}

			OnComplete( true, String.Empty );
		}

		#endregion
	}
}
