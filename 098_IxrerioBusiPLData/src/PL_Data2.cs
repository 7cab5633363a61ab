/*
 * Holds one price list at a time for editing and builds the choice lists its controls display.
 * SetXm8State must run first. After that, Open, LoadFromFile and LoadPL all reach SetPL, which
 * closes open contexts, recreates the undo list, locks the new list's name, releases the previous
 * name, and builds the view and the root PL_Context. Save, SaveToFile and SaveAs stamp the
 * header's modified time and user, write the document, and roll that stamp back if the write
 * fails; SaveAs also moves the lock to the new name. The Get...Choices methods fill parallel value
 * arrays so that a list index maps back to a value and a value to an index, and the matching
 * Lookup methods read those arrays, so each Get call must come before its lookups.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using System.IO;
using Ixrerio.Data.ProjPLShared;
using CORE = Core.Data.Res.RS;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

#endregion

namespace Ixrerio.Busi.PLData
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class PL_Data2 : IDisposable
	{
		/// <summary>
		/// Context unassigned.
		/// </summary>
		public const int CONTEXT_UNASSIGNED = -1;

		#region Defaultability

		/// <summary>
		/// Slot i of _defActVals holds the stored value for display choice i, filled by
		/// GetDefActChoices; slot 0 is the default entry, whose value is the empty string.
		/// </summary>
		private const int NUM_DEF_ACT_CHOICES = 7;
		private readonly string[] _defActVals = new string[NUM_DEF_ACT_CHOICES];

		#endregion

		#region Items to Tax

		/// <summary>
		/// The two arrays work in opposite directions: _itemsToTaxVals maps list index to enum
		/// value, and _itemsToTaxIndexVals maps the enum's int value back to list index. Both are
		/// filled by GetItemsToTaxChoices.
		/// </summary>
		private const int NUM_ITEMS_TO_TAX_CHOICES = 3;
		private readonly int[] _itemsToTaxIndexVals = new int[NUM_ITEMS_TO_TAX_CHOICES];
		private readonly SalesTaxDoc.ItemsToTaxType[] _itemsToTaxVals = new SalesTaxDoc.ItemsToTaxType[NUM_ITEMS_TO_TAX_CHOICES];
		/// <summary>
		/// The largest ItemsToTaxType int that may index _itemsToTaxIndexVals; with three slots,
		/// the enum ints used must stay within 0..2.
		/// </summary>
		private const int MAX_ITEMS_TO_TAX_ENUM_VAL = 2;

		#endregion

		#region OP

		private const int NUM_OP_CHOICES = 3;
		/// <summary>
		/// Slot i holds the OP_CHOICE constant for list entry i, filled by GetOPChoices and read by
		/// LookupOPValues.
		/// </summary>
		private readonly int[] _opVals = new int[NUM_OP_CHOICES];
		private const int OP_CHOICE_DEFAULT = 0;
		private const int OP_CHOICE_TRUE = 1;
		private const int OP_CHOICE_FALSE = 2;

		#endregion

		#region Tax Job Type

		private const int NUM_TAX_JOB_TYPE_CHOICES = 3;

		private readonly int[] _taxJobTypeIndexVals = new int[NUM_TAX_JOB_TYPE_CHOICES];
		private readonly SalesTaxDoc.TaxJobType[] _taxJobTypeVals = new SalesTaxDoc.TaxJobType[NUM_TAX_JOB_TYPE_CHOICES];

		/// <summary>
		/// The largest TaxJobType int that fits the three-slot _taxJobTypeIndexVals.
		/// </summary>
		private const int MAX_TAX_JOB_TYPE_ENUM_VAL = 2;

		#endregion

		#region Tax Job OP

		private const int NUM_TAX_OP_CHOICES = 3;

		private readonly int[] _taxOPIndexVals = new int[NUM_TAX_OP_CHOICES];
		private readonly SalesTaxDoc.TaxOPType[] _taxOPVals = new SalesTaxDoc.TaxOPType[NUM_TAX_OP_CHOICES];

		/// <summary>
		/// The largest TaxOPType int that fits the three-slot _taxOPIndexVals.
		/// </summary>
		private const int MAX_TAX_OP_ENUM_VAL = 2;

		#endregion

		#region Tax Types

		private const int NUM_TAX_TYPE_CHOICES = 3;
		private readonly int[] _taxTypeVals = new int[NUM_TAX_TYPE_CHOICES];
		private const int TAX_TYPE_CHOICE_DEFAULT = 0;
		private const int TAX_TYPE_CHOICE_TRUE = 1;
		private const int TAX_TYPE_CHOICE_FALSE = 2;

		/// <summary>
		/// The tax type choices in list order (the values of the TAX_TYPE_CHOICE constants);
		/// TotalQty is their count.
		/// </summary>
		public enum TaxTypeEnum
		{
			Default = TAX_TYPE_CHOICE_DEFAULT,
			Taxable = TAX_TYPE_CHOICE_TRUE,
			NonTax = TAX_TYPE_CHOICE_FALSE,
			TotalQty = NUM_TAX_TYPE_CHOICES
		}

		#endregion

		#region Coverage

		private const int NUM_COVERAGE_CHOICES = 4;
		private readonly int[] _coverageVals = new int[NUM_COVERAGE_CHOICES];
		private const int COVERAGE_CHOICE_DEFAULT = 0;
		private const int COVERAGE_CHOICE_DWELLING = 1;
		private const int COVERAGE_CHOICE_CONTENTS = 2;
		private const int COVERAGE_CHOICE_OTHER_STRUCTURES = 3;

		/// <summary>
		/// The coverage (usage) choices in list order (the values of the COVERAGE_CHOICE constants:
		/// Base is the dwelling, OT the contents, DT the other structures); TotalQty is their count.
		/// </summary>
		public enum CoverageEnum
		{
			Default = COVERAGE_CHOICE_DEFAULT,
			Base = COVERAGE_CHOICE_DWELLING,
			OT = COVERAGE_CHOICE_CONTENTS,
			DT = COVERAGE_CHOICE_OTHER_STRUCTURES,
			TotalQty = NUM_COVERAGE_CHOICES
		}

		#endregion

		#region Graphics

		/// <summary>
		/// Marks "no match" in the graphic and phase index lookups; GetPhaseIDs also puts it in
		/// slot 0 when a default entry is requested.
		/// </summary>
		private const int INDEX_NONE = -1;
		/// <summary>
		/// Loaded once by PopulateGraphicsDataSet and set back to null by SetXm8State and Dispose,
		/// so the next choice request reads the table again.
		/// </summary>
		private List<GraphicsSelectionItem> _graphicsItems;
		/// <summary>
		/// String values in the graphics control that contains a default prefix value at the start of the array.
		/// </summary>
		private string[] _graphicValsWithDefault;
		/// <summary>
		/// String values in the graphics control that does not contain a default prefix value at the start of the array.
		/// </summary>
		private string[] _graphicValsNoDefault;

		#endregion

		#region Phases

		/// <summary>
		/// The phase value stored for the default entry by GetPhaseChoices, and returned by
		/// LookupPhaseValues for the default or an out-of-range index.
		/// </summary>
		private const int VALUE_DEFAULT = -2;
		/// <summary>
		/// Loaded once by PopulatePhaseDataSet and set back to null by SetXm8State.
		/// </summary>
		private List<PhaseSelectionItem> _phaseItems;
		/// <summary>
		/// Int values in the phases control that contain a default prefix value at the start of the array.
		/// </summary>
		private int[] _phaseValsWithDefault;
		/// <summary>
		/// Int values in the phases control without a default prefix value at the start of the array.
		/// </summary>
		private int[] _phaseValsNoDefault;

		#endregion

		#region Sales Tax Item Lists

		/// <summary>
		/// Slot i holds the list name for choice i, filled by GetSTaxItemListChoices.
		/// </summary>
		private string[] _salesTaxItemListVals;

		#endregion

		#region Exception

		private string[] _exceptionVals;

		#endregion

		#region Exception Item

		private string[] _exceptionItemVals;

		#endregion

		#region Units

		/// <summary>
		/// Set back to null by SetXm8State together with both unit value arrays.
		/// </summary>
		private List<ListsSelectionItem> _unitItems;
		/// <summary>
		/// String values in the unit control that contain a default prefix value at the start of the array.
		/// </summary>
		private string[] _unitValsWithDefault;
		/// <summary>
		/// String values in the unit control that does not contain a default prefix value at the start of the array.
		/// </summary>
		private string[] _unitValsNoDefault;

		#endregion

		/// <summary>
		/// Init gives the instance its undo list and an empty context table before any list is
		/// loaded.
		/// </summary>
		public PL_Data2()
		{
			Init();
		}

		/// <summary>
		/// Dispose(false) only drops the graphics cache; no lock is released on finalization.
		/// </summary>
		~PL_Data2()
		{
			Dispose(false);
		}

		/// <summary>
		/// SetPL calls Deinit and then Init, so each loaded list starts with a fresh undo history.
		/// </summary>
		private void Init()
		{
			_undoList = new UndoList(this);
			_contexts.Clear();
		}

		/// <summary>
		/// Closes every open context through Close, where a null result means success. The keys are
		/// copied to an array first so the loop does not enumerate the dictionary while Close runs.
		/// On the first failure the loop stops and false is returned with a reason. On success the
		/// view, root context, name and undo list are cleared, after which PL and IsReadOnly
		/// dereference null until a new list is set.
		/// </summary>
		private bool Deinit(ref string reason)
		{
			ContextResult ret = null;
			int[] array = new int[_contexts.Keys.Count];
			_contexts.Keys.CopyTo(array, 0);
			foreach (int id in array)
			{
				// Close takes its argument by ref, and a foreach variable cannot be passed by ref.
				int temp = id;
				ret = Close(ref temp);
				if (ret != null)
					break;
			}
			if (ret == null)
			{
                _plDocView = null;
				OriginalName = null;
                _contextPL = null;
				_currentContext = CONTEXT_UNASSIGNED;
				_undoList = null;

				return true;
			}
			else
			{
				reason = RS.PLD_CANT_CLOSE_CTXTS;
				return false;
			}
		}

		/// <summary>
		/// The disposing flag is not consulted; the only work is dropping the cached graphics
		/// selection list.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_graphicsItems != null)
			{
				_graphicsItems = null;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
            // Stops the finalizer from calling Dispose(false) a second time.
            System.GC.SuppressFinalize(this);
        }

		#endregion

		#region Members

        /// <summary>
        /// Open contexts keyed by their int id; Deinit closes each one, and Undo and Redo scan them
        /// to report affected ids.
        /// </summary>
        private readonly Dictionary<int, BaseContext> _contexts = new Dictionary<int,BaseContext>();
		private int _currentContext = CONTEXT_UNASSIGNED;
		private PL_Context _contextPL;
        private PlDocView _plDocView;
		/// <summary>
		/// Starts true, so the save methods reject writes until Lock has recorded a modify lock.
		/// </summary>
		private bool _readOnlyLock = true;
		private UndoList _undoList;
		/// <summary>
		/// Cleared after a successful Save, SaveAs or non-backup SaveToFile; UpdateModified stamps
		/// the header only while it is true.
		/// </summary>
		internal bool _changed;
		/// <summary>
		/// Incremented by each successful Lock and decremented by each successful Unlock.
		/// </summary>
		private int _lockCount = 0;
		/// <summary>
		/// Snapshot taken by UpdateModified, so RestoreModified can undo the header stamp after a
		/// failed write.
		/// </summary>
		private XWDateTime _oldModified, _oldSalesTaxModified;
		private string _oldUser;
		#endregion

		#region Accessors

		public IXm8State Xm8State { get; private set; }

		public string OriginalName { get; private set; }

		public bool IsReadOnly
		{
			get
			{
				// A list counts as read-only if any one of these is true: it has FendanexPricing,
				// it is protected from changes, the user lacks rights, or only a read lock is
				// held. Before a list is loaded, _contextPL is null and this getter throws.
				return _contextPL.FendanexPricing || _contextPL.ProtectModify || !UserCanModify || _readOnlyLock;
			}
		}

		/// <summary>
		/// Unlike IsReadOnly, ProtectModify is not checked here, so attributes can stay editable on
		/// a list that IsReadOnly reports as read-only for that reason alone.
		/// </summary>
		public bool CanModifyAttributes
		{
			get
			{
				return !_contextPL.FendanexPricing && UserCanModify && !_readOnlyLock;
			}
		}

		/// <summary>
		/// Throws until a list has been set, because _plDocView is null until then.
		/// </summary>
		public PriceList PL { get { return _plDocView._pl; } }

		#endregion

		#region SetTableManagers

		/// <summary>
		/// Works only while no state is held. It keeps the object returned by ConstructICopy, not
		/// the caller's object, sets its Lists type to Units, and clears the cached selection lists
		/// so they are reread from the new tables. A second call fails with a reason.
		/// </summary>
		public bool SetXm8State(IXm8State xm8State, ref string reason)
		{
			if (Xm8State == null)
			{
				Xm8State = (IXm8State)xm8State.ConstructICopy();
				Xm8State.CoreTables.Lists.Type = ListsType.Units;

				_unitItems = null;
				_unitValsWithDefault = null;
				_unitValsNoDefault = null;

                _graphicsItems = null;
                _graphicValsWithDefault = null;
                _graphicValsNoDefault = null;

				_phaseItems = null;
				_phaseValsWithDefault = null;
				_phaseValsNoDefault = null;

				return true;
			}
			else
			{
				reason = RS.PLD_CANT_CHG_TBL;
				return false;
			}
		}

		#endregion

		#region Locking

		/// <summary>
		/// A read-only request takes a shared lock; otherwise it takes a modify lock. On success
		/// the mode is recorded in _readOnlyLock. On failure the reason names both the mode and the
		/// list. The list of users holding the lock is not used.
		/// </summary>
		private bool Lock(string name, bool readOnly, ref string reason)
		{
			string[] usersWhoLock;
			var lockType = readOnly ? LockTypeEnum.Shared : LockTypeEnum.Modify;
			if (Xm8State.Xm8Tables.PriceList.Lock(name, lockType, null, out usersWhoLock))
			{
				_readOnlyLock = readOnly;
				_lockCount++;
				return true;
			}
			else
			{
				reason = RS.PLD_CANT_LOCK_PL(readOnly ? RS.PLD_READ : RS.PLD_MODIFY, name);
				return false;
			}
		}

		/// <summary>
		/// On failure _lockCount is left unchanged and the reason names the list.
		/// </summary>
		private bool Unlock(string name, ref string reason)
		{
			if (Xm8State.Xm8Tables.PriceList.Unlock(name))
			{
				_lockCount--;
				return true;
			}
			else
			{
				reason = RS.PLD_CANT_UNLOCK_PL(name);
				return false;
			}
		}

		#endregion

		#region Open, Save, Close

		/// <summary>
		/// Fails if the price list table is missing. Otherwise it selects the document by name,
		/// wraps it in a PriceList and hands it to LoadPL. The string returned by SelectDoc becomes
		/// part of the failure reason.
		/// </summary>
		public bool Open(string name, bool readOnly, ref string reason, out bool badCRC)
		{

			badCRC = false;

			if (Xm8State.Xm8Tables.PriceList == null)
			{
				reason = "Must call SetITableManagers() before Open()";
				return false;
			}

			string his;
			PLDoc doc = null;
			if (!Xm8State.Xm8Tables.PriceList.SelectDoc(name, out doc, out his))
			{
				// badCRC is set only when a document came back and its load failed on the CRC
				// check. A null document always gives false.
				badCRC = doc != null && doc.LastErrorType == XactDocErrorType.CRCError;
				reason = RS.PLD_CANT_OPEN_PL(his);
				return false;
			}

			return LoadPL(new PriceList(doc), readOnly, ref reason);

		}

		/// <summary>
		/// Same as the overload below with compressed set to false.
		/// </summary>
		public bool LoadFromFile(string filename, bool readOnly, ref XactDocErrorType errorType, ref string reason)
		{
			return LoadFromFile(filename, false, readOnly, ref errorType, ref reason);
		}

		/// <summary>
		/// errorType and reason are taken from the document only when the load fails; on success
		/// errorType is left as the caller passed it.
		/// </summary>
		public bool LoadFromFile(string filename, bool compressed, bool readOnly, ref XactDocErrorType errorType, ref string reason )
		{
			var doc = new PLDoc();
			if (!doc.Load(filename, compressed))
			{
				errorType = doc.LastErrorType;
				reason = doc.LastErrorMsg;
				return false;
			}

			return LoadPL(new PriceList(doc), readOnly, ref reason);
		}

		public bool LoadPL(PriceList pl, bool readOnly, ref string reason)
		{
			if (pl == null)
			{
				reason = "May not load a null price list";
				return false;
			}

			return SetPL(pl, readOnly, ref reason);

		}

		/// <summary>
		/// The old name is captured before Deinit clears OriginalName. The new name is then locked,
		/// for reading whenever the list has FendanexPricing, and only after that is the old name
		/// unlocked. If any step fails, false is returned with the reason that step set.
		/// </summary>
		private bool SetPL(PriceList pl, bool readOnly, ref string reason)
		{
			if (pl == null)
			{
				reason = "May not set Price list to null";
				return false;
			}

			if (Xm8State == null)
			{
				reason = "Must call SetITableManagers() before SetDoc()";
				return false;
			}

			string origName = OriginalName;

			if (!Deinit(ref reason))
				return false;
			Init();

			// A list with FendanexPricing is always locked for reading, whatever the caller asked
			// for.
			if (!Lock(pl.PLDoc.PLInfo.Name, readOnly || pl.PLDoc.PLInfo.FendanexPricing , ref reason))
				return false;

			if (origName != null)
			{
                if (!Unlock(origName, ref reason))
                    return false;
			}

			// The list is filtered to the purchased suite ids before the view and root context are
			// built on it.
			pl.FilterPricelist(CoreStateBase.GetPurchasedMILSuiteIDs(Xm8State.CoreTables), null, null);
            _plDocView = new PlDocView(pl);
			// Save compares the header name against this value to detect a rename.
			OriginalName = this.PL.PLDoc.PLInfo.Name;
			_contextPL = new PL_Context(this.PL, _plDocView, _undoList);

			return true;
		}

		public bool SaveToFile(string filename, bool isBackup, ref string reason)
		{
			// Same as the overload below with compressed set to false.
			return SaveToFile(filename, isBackup, ref reason, false);			
		}

		/// <summary>
		/// Rejects the call under a read lock or without rights, sorts the items, stamps the header
		/// and writes the file. If the write fails the stamp is restored. A backup leaves Changed
		/// set, so the list still counts as unsaved.
		/// </summary>
		public bool SaveToFile(string filename, bool isBackup, ref string reason, bool compressed)
		{
			if (this._readOnlyLock)
			{
				reason = RS.PLD_RO_PL_NO_SAVE;
				return false;
			}

			if (!this.UserCanModify)
			{
				reason = RS.PLD_NO_RIGHTS_TO_SAVE;
				return false;
			}

            this.PL.SortItems();

			UpdateModified();
			if (!this.PL.PLDoc.Save(filename, compressed))
			{
				RestoreModified();
				reason = RS.PLD_CANT_SAVE_PL_FILE(filename);
				return false;
			}

			if (!isBackup)
				_changed = false;

			return true;
		}

		/// <summary>
		/// If the header name no longer equals OriginalName, the call goes to SaveAs with rename
		/// set, so the new name is locked and checked for clashes. Otherwise the document is
		/// written to the table under its name, and a failed write restores the header stamp.
		/// </summary>
		public bool Save(ref string reason)
		{
			if (this._readOnlyLock)
			{
				reason = RS.PLD_RO_PL_NO_SAVE;
				return false;
			}

			if (!this.UserCanModify)
			{
				reason = RS.PLD_NO_RIGHTS_TO_SAVE;
				return false;
			}

            this.PL.SortItems();

			if (this.PL.PLDoc.PLInfo.Name != this.OriginalName)
				return this.SaveAs(this.PL.PLDoc.PLInfo.Name, true, ref reason);

			UpdateModified();
			var xm8Tables = this.Xm8State.Xm8Tables;

			var ip = xm8Tables.PriceList;
			if (!ip.AddOrUpdateDoc(true, this.PL.PLDoc.PLInfo.Name, this.PL.PLDoc))
			{
				RestoreModified();

				reason = RS.PLD_CANT_WRITE_DB;

				return false;
			}

			_changed = false;

			return true;
		}

		/// <summary>
		/// Fails if the rights check fails or newName already exists. Otherwise it locks newName
		/// for modify, renames the header, sorts, stamps, marks the creation type as SaveAs and
		/// writes the document under the original name's key. On failure every header change and
		/// the lock mode are put back and the new lock is released. On success the original lock is
		/// released and OriginalName becomes newName. The rename flag only chooses the failure
		/// message.
		/// </summary>
		private bool SaveAs(string newName, bool rename, ref string reason)
		{
			if (!this.UserCanModify)
			{
				reason = RS.PLD_NO_RIGHTS_TO_SAVE;

				return false;
			}

			var pl = this.Xm8State.Xm8Tables.PriceList;
			if (pl.Exists(null, newName))
			{
				reason = RS.PLD_PL_NAME_IN_USE;
				return false;
			}

			var wasOpenReadOnly = _readOnlyLock; // if we we named with Save As then we really opened for modify but in fact were opened readOnly so we need to use this information for when we unlock.

			// In the new lock system, Name is immutable, so a name change means that the user acquires an implicit lock on the new PriceList before saving it
			if (!Lock(newName, false, ref reason))
				return false;

			var origName = OriginalName;

			var doc = this.PL.PLDoc;
			var hdr = doc.PLInfo;
			var oldName = hdr.Name;

			hdr.Name = newName;

            this.PL.SortItems();

			UpdateModified();

			var origType = hdr.CreationType;
			// The previous creation type is kept in origType so a failed write can restore it.
			doc.PLInfo.CreationType = PLInfoDoc.PLCreationType.SaveAs;
			if (!pl.AddOrUpdateDoc(null, origName, doc))
			{
				hdr.Name = oldName;

				RestoreModified();

				hdr.CreationType = origType;
				reason = !rename ? RS.PLD_CANT_UPDATE_PL_AFTER_RESERVE : RS.PLD_CANT_DEL_RESERVE_NAME;

                // Lock(newName, false) set the mode to modify; the mode from before the attempt is
                // restored.
                _readOnlyLock = wasOpenReadOnly;

				// Release the lock taken on the new name
				var junk = "";
				Unlock(newName, ref junk);

				return false;
			}

			_changed = false;

			// remove the lock on the original PriceList so that others may use it
			var junk2 = "";
			// A failure here is ignored; the save has already succeeded.
			Unlock(this.OriginalName, ref junk2);

			this.OriginalName = newName;

			return true;
		}

		public bool SaveAs(string newName, ref string reason)
		{
			return SaveAs(newName, false, ref reason);
		}

		#endregion

		#region User

		/// <summary>
		/// Returns true in every case, so the rights checks in IsReadOnly, CanModifyAttributes and
		/// the save methods depend only on their other conditions.
		/// </summary>
		public bool UserCanModify
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Modified

		public bool Changed { get { return _changed; } set { _changed = value; } }

		/// <summary>
		/// Takes the snapshot on every call, but changes the header only when Changed is set.
		/// SalesTaxesModified moves to now only if it was later than Modified. For example, with
		/// Modified at 10:00, SalesTaxesModified at 10:05 and a save at 11:00, both become 11:00;
		/// had SalesTaxesModified been 9:00, it would have stayed 9:00.
		/// </summary>
		private void UpdateModified()
		{
			var hdr = PL.PLDoc.PLInfo;
			_oldModified = hdr.Modified;
			_oldSalesTaxModified = hdr.SalesTaxesModified;
			_oldUser = hdr.User;
			
			if (_changed)
			{
                var now = new XWDateTime(true);
				if ( hdr.SalesTaxesModified > hdr.Modified)
					hdr.SalesTaxesModified = now;
				hdr.Modified = now;
				hdr.User = this.Xm8State.UserCode;
			}
		}

		private void RestoreModified()
		{
			var hdr = PL.PLDoc.PLInfo;
			hdr.Modified = _oldModified;
			hdr.SalesTaxesModified = _oldSalesTaxModified;
			hdr.User = _oldUser;
		}

		#endregion

		#region Close

		/// <summary>
		/// The name is captured before Deinit clears it, so the lock taken in SetPL can still be
		/// released.
		/// </summary>
		public bool ClosePL(ref string reason)
		{
			string origName = OriginalName;

			if (!Deinit(ref reason))
				return false;

			if (!Unlock(origName, ref reason))
				return false;

			return true;
		}

		#endregion

		#region Undo, Redo

		public void GetUndoRedoActions(out UndoAction[] undoActions, out UndoAction[] redoActions)
		{
			undoActions = _undoList.GetUndoActions();
			redoActions = _undoList.GetRedoActions();
		}

		/// <summary>
		/// Returns null, with affectedContexts null, when there is nothing to undo. Affected
		/// context ids are gathered before the undo runs, from each open context's data path.
		/// </summary>
		public UndoAction[] Undo(out int[] affectedContexts)
		{
			affectedContexts = null;
			UndoAction[] undoActions = _undoList.GetUndoActions();
			if (undoActions.Length == 0)
				return null;

			affectedContexts = _contexts.Where(kvp => _undoList.UndoWouldAffectDataPath(kvp.Value.GetDataPath())).Select(kvp => kvp.Key).ToArray();

			return _undoList.Undo();
		}

		/// <summary>
		/// Works like Undo: affected ids are computed before the redo changes the data.
		/// </summary>
		public UndoAction[] Redo(out int[] affectedContexts)
		{
			affectedContexts = null;
			UndoAction[] redoActions = _undoList.GetRedoActions();
			if (redoActions.Length == 0)
				return null;
			affectedContexts = _contexts.Where(kvp => _undoList.RedoWouldAffectDataPath(kvp.Value.GetDataPath())).Select(kvp => kvp.Key).ToArray();
			return _undoList.Redo();
		}

		public void SetUndoListExtraData(object extraData)
		{
			_undoList.ExtraData = extraData;
		}

		/// <summary>
		/// Internal shortcut that starts a group without deep copy.
		/// </summary>
		internal void UndoGroupBegin()
		{
			UndoGroupBegin(false);
		}

		/// <summary>
		/// Every call should be matched by UndoGroupEnd, so the actions in between are undone as
		/// one step.
		/// </summary>
		public void UndoGroupBegin(bool deepCopy)
		{
			_undoList.UndoGroupBegin(deepCopy);
		}

		public void UndoGroupEnd()
		{
			_undoList.UndoGroupEnd();
		}

		#endregion

		#region Defaultability

		/// <summary>
		/// Label for the default entry at index 0 of the default-action list and of each list built
		/// with a default entry.
		/// </summary>
		public static string DefaultPrefix
		{
			get
			{
				return RS.PLD_DEF_PREFIX;
			}

		}

		/// <summary>
		/// Writes the display text and its stored value at the same index, then advances the shared
		/// counter.
		/// </summary>
		private void AddDefActChoice(string choice, string retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			_defActVals[iter] = retVal;
			iter++;
		}

		/// <summary>
		/// Fixed order with the stored values "", "-", "+", "R", "&amp;", "M" and "I" at indexes 0
		/// to 6. When includeDescription is set, a description in parentheses follows each symbol;
		/// the stored values stay the same.
		/// </summary>
		public string[] GetDefActChoices(bool includeDescription)
		{
			string[] choices = new string[NUM_DEF_ACT_CHOICES];
			int iter = 0;

			AddDefActChoice(DefaultPrefix, "", choices, ref iter);
			AddDefActChoice("-" + (includeDescription ? "  (" + CORE.ACT_REMOVE + ")" : ""), "-", choices, ref iter);
			AddDefActChoice("+" + (includeDescription?"  (" + CORE.ACT_REPLACE + ")":""), "+", choices, ref iter);
			AddDefActChoice("R" + (includeDescription ? "  (" + CORE.ACT_RESET + ")" : ""), "R", choices, ref iter);
			AddDefActChoice("&" + (includeDescription ? "  (" + CORE.ACT_REM_REP + ")" : ""), "&", choices, ref iter);
            AddDefActChoice("M" + (includeDescription ? "  (" + CORE.ACT_MAT_ONLY + ")" : ""), "M", choices, ref iter);
            AddDefActChoice("I" + (includeDescription ? "  (" + CORE.ACT_INST_ONLY + ")" : ""), "I", choices, ref iter);

			return choices;
		}

		/// <summary>
		/// A default value always maps to 0. Otherwise the search starts at 1, so the default's
		/// empty value can never match; for example "R" gives index 3. No match leaves index at -1
		/// and returns false. The search relies on GetDefActChoices having filled _defActVals.
		/// </summary>
		public bool LookupDefActIndex(bool isDefault, string defAct, out int index)
		{
			index = CONTEXT_UNASSIGNED;

			if (isDefault)
			{
				index = 0;
				return true;
			}

			for (int i = 1; i < NUM_DEF_ACT_CHOICES; i++)
			{
				if (defAct == _defActVals[i])
				{
					index = i;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Index 0 returns the default with an empty action. Indexes 1 to 6 return their stored
		/// value, so 4 gives "&amp;". Any other index returns false with the default outputs.
		/// </summary>
		public bool LookupDefActValues(int index, out bool isDefault, out string defAct)
		{
			isDefault = true;
			defAct = "";

			if (index == 0)
				return true;

			if (index > 0 && index < _defActVals.Length)
			{
				isDefault = false;
				defAct = _defActVals[index];
				return true;
			}

			return false;
		}


		#endregion

		#region Graphics

		/// <summary>
		/// Queries the price-list-item graphics only while the cache is empty, and returns true in
		/// every case.
		/// </summary>
		private bool PopulateGraphicsDataSet()
		{
			if (_graphicsItems == null)
                _graphicsItems = Xm8State.Xm8Tables.Graphics.GetSelectionItems(GraphicsInfo.TypeEnum.PriceListItem);

			return true;
		}

		/// <summary>
		/// The flag chooses which value array receives the entry, so one call fills either the
		/// with-default array or the no-default array.
		/// </summary>
		private void AddGraphicChoice(bool containsDefault, string choice, string retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			if (containsDefault)
				_graphicValsWithDefault[iter] = retVal;
			else
				_graphicValsNoDefault[iter] = retVal;
			iter++;
		}

		/// <summary>
		/// Each call reallocates only the array for its own variant. With a default entry, five
		/// graphics give six entries, with DefaultPrefix and value "" at index 0. Each graphic's
		/// name serves as both display text and stored value.
		/// </summary>
		public string[] GetGraphicChoices(bool containsDefault)
		{
			string[] choices = null;

			if (!PopulateGraphicsDataSet())
				return choices;

			if (containsDefault)
			{
				_graphicValsWithDefault = new string[_graphicsItems.Count + 1];
				choices = new string[_graphicsItems.Count + 1];
			}
			else
			{
				_graphicValsNoDefault = new string[_graphicsItems.Count];
				choices = new string[_graphicsItems.Count];
			}
			int iter = 0;

			if (containsDefault)
				AddGraphicChoice(true, DefaultPrefix, "", choices, ref iter);

			foreach (var item in _graphicsItems)
				AddGraphicChoice(containsDefault, item.Name, item.Name, choices, ref iter);

			return choices;
		}

		public byte[] GetGraphic(string name)
		{
			MemoryStream png;
            if (!Xm8State.Xm8Tables.Graphics.SelectGraphic(GraphicsInfo.TypeEnum.PriceListItem, name, out png))
				Debug.Assert(false, "Could not get graphic");
			// The stream's bytes are copied out before it is disposed.
			byte[] data = png.ToArray();
			png.Dispose();
			return data;
		}

		/// <summary>
		/// Reads the with-default array, so GetGraphicChoices(true) must have run first. The search
		/// starts at 1, so the default entry is reached only through isDefault.
		/// </summary>
		public bool LookupGraphicIndex(bool isDefault, string graphic, out int index)
		{
			index = INDEX_NONE;

			if (isDefault)
			{
				index = 0;
				return true;
			}

			int count = _graphicValsWithDefault.GetLength(0);
			for (int i = 1; i < count; i++)
			{
				if (graphic == _graphicValsWithDefault[i])
				{
					index = i;
					return true;
				}
			}

			return false;
		}

		public bool LookupGraphicValues(int index, out bool isDefault, out string graphic)
		{
			isDefault = true;
			graphic = "";

			if (index == 0)
				return true;

			if (index > 0 && index < _graphicValsWithDefault.Length)
			{
				isDefault = false;
				graphic = _graphicValsWithDefault[index];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads the no-default array filled by GetGraphicChoices(false), where index 0 is the
		/// first graphic.
		/// </summary>
		public bool LookupGraphicIndex(string graphic, out int index)
		{
			index = INDEX_NONE;

			int count = _graphicValsNoDefault.GetLength(0);
			for (int i = 0; i < count; i++)
			{
				if (graphic == _graphicValsNoDefault[i])
				{
					index = i;
					return true;
				}
			}

			return false;
		}

		public bool LookupGraphicValues(int index, out string graphic)
		{
			graphic = "";

			if (index >= 0 && index < _graphicValsNoDefault.Length)
			{
				graphic = _graphicValsNoDefault[index];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the Type of each custom graphic stored in the list header, in header order.
		/// </summary>
		public List<string> GetCustomGraphicChoices()
		{
			return
				PL.PLDoc.PLInfo.CustomGraphics.Cast<CustomGraphic>().Select(graphic => graphic.Type).ToList();
		}

		public byte[] GetCustomGraphic(string name)
		{
			var graphic = PL.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(name);
			return graphic.Image;
		}

		#endregion

		#region Items To Tax

		/// <summary>
		/// Records the mapping in both directions: list index to enum value, and the enum's int
		/// back to the list index.
		/// </summary>
		private void AddItemsToTaxChoice(string choice, SalesTaxDoc.ItemsToTaxType retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			_itemsToTaxVals[iter] = retVal;
			_itemsToTaxIndexVals[(int)retVal] = iter;
			iter++;
		}

		/// <summary>
		/// Every enum slot is first reset to CONTEXT_UNASSIGNED, so a value that is not added
		/// reports as not found. Then All, InList and NotInList are added at indexes 0, 1 and 2.
		/// </summary>
		public string[] GetItemsToTaxChoices()
		{
			string[] choices = new string[NUM_ITEMS_TO_TAX_CHOICES];

			for (int i = 0; i <= MAX_ITEMS_TO_TAX_ENUM_VAL; i++)
				_itemsToTaxIndexVals[i] = CONTEXT_UNASSIGNED;

			int iter = 0;

			AddItemsToTaxChoice(RS.PLD_ITM_TAX_ALL, SalesTaxDoc.ItemsToTaxType.All, choices, ref iter);
			AddItemsToTaxChoice(RS.PLD_ITM_TAX_IN_LIST, SalesTaxDoc.ItemsToTaxType.InList, choices, ref iter);
			AddItemsToTaxChoice(RS.PLD_ITM_TAX_NOT_IN_LIST, SalesTaxDoc.ItemsToTaxType.NotInList, choices, ref iter);

			return choices;
		}

		public bool LookupItemsToTaxIndex(SalesTaxDoc.ItemsToTaxType itemsToTax, out int index)
		{
			// The enum's int is used directly as an array index.
			index = _itemsToTaxIndexVals[(int)itemsToTax];
			return index != CONTEXT_UNASSIGNED;
		}

		public bool LookupItemsToTaxValues(int index, out SalesTaxDoc.ItemsToTaxType itemsToTax)
		{
			// An out-of-range index yields All and false.
			itemsToTax = SalesTaxDoc.ItemsToTaxType.All;
			if (index >= 0 && index < _itemsToTaxVals.Length)
			{
				itemsToTax = _itemsToTaxVals[index];
				return true;
			}

			return false;
		}

		#endregion

		#region OP
		
		private void AddOPChoice(string choice, int retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			_opVals[iter] = retVal;
			iter++;
		}

		/// <summary>
		/// Only the labels depend on whether EPICM_2014 is available; the stored values are 0,
		/// OP_CHOICE_TRUE and OP_CHOICE_FALSE in both cases.
		/// </summary>
		public string[] GetOPChoices()
		{
			string[] choices = new string[NUM_OP_CHOICES];
			int iter = 0;

			AddOPChoice(DefaultPrefix, 0, choices, ref iter);

			if( Xm8State.IsAvailable( AvailableEnum.EPICM_2014 ) )
			{
				AddOPChoice(RS.EWD2_M_M, OP_CHOICE_TRUE, choices, ref iter);
				AddOPChoice(RS.EWD2_NON_M_M, OP_CHOICE_FALSE, choices, ref iter);
			}
			else
			{
				AddOPChoice(RS.PL_UI_EXT_O_P, OP_CHOICE_TRUE, choices, ref iter);
				AddOPChoice(RS.PL_UI_EXT_NON_O_P, OP_CHOICE_FALSE, choices, ref iter);
			}

			return choices;
		}

		/// <summary>
		/// Computed from the constants without reading _opVals, so it always succeeds.
		/// </summary>
		public bool LookupOPIndex(bool isDefault, bool isOPable, out int index)
		{
			if (isDefault)
			{
				index = 0;
				return true;
			}

			index = (isOPable ? OP_CHOICE_TRUE : OP_CHOICE_FALSE);
			return true;
		}

		/// <summary>
		/// Reads _opVals, so GetOPChoices must have run first. For example, index 2 gives isDefault
		/// false and isOPable false, and an out-of-range index returns false.
		/// </summary>
		public bool LookupOPValues(int index, out bool isDefault, out bool isOPable)
		{
			isDefault = true;
			isOPable = true;

			if (index >= 0 && index < _opVals.Length)
			{
				switch (_opVals[index])
				{
					case OP_CHOICE_DEFAULT:
						// Set in default assignment of function to true
						return true;
					case OP_CHOICE_TRUE:
						isDefault = false;
						return true;
					case OP_CHOICE_FALSE:
						isDefault = false;
						isOPable = false;
						return true;
				}
			}

			return false;
		}

		#endregion

		#region Phases

		/// <summary>
		/// Queries the phase table only while the cache is empty, and returns true in every case.
		/// </summary>
		private bool PopulatePhaseDataSet()
		{
			if (_phaseItems == null)
				_phaseItems = Xm8State.CoreTables.Phase.GetSelectionItems(false, true);

			return true;
		}

		private void AddPhaseChoice(bool containsDefault, string choice, int retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			if (containsDefault)
				_phaseValsWithDefault[iter] = retVal;
			else
				_phaseValsNoDefault[iter] = retVal;
			iter++;
		}

		/// <summary>
		/// Returns the phase numbers in list order without touching the lookup arrays. With a
		/// default entry, three phases give four entries, and slot 0 holds INDEX_NONE.
		/// </summary>
		public int[] GetPhaseIDs(bool containsDefault)
		{
			int[] choices = null;

			if (!PopulatePhaseDataSet())
				return choices;

			int count = _phaseItems.Count();
			int iter = 0;

			if (containsDefault)
			{
				choices = new int[count + 1];
				choices[0] = INDEX_NONE;
				iter++;
			}
			else
			{
				choices = new int[count];
			}

			foreach (PhaseSelectionItem item in _phaseItems)
			{
				choices[iter] = item.Phase;
				iter++;
			}

			return choices;
		}

		/// <summary>
		/// Display text is each phase's description and the stored value is its phase number. The
		/// default entry stores VALUE_DEFAULT, and each call reallocates only its own variant's
		/// array.
		/// </summary>
		public string[] GetPhaseChoices(bool containsDefault)
		{
			String[] choices = null;

			if (!PopulatePhaseDataSet())
				return choices;

			if (containsDefault)
			{
				_phaseValsWithDefault = new int[_phaseItems.Count + 1];
				choices = new String[_phaseItems.Count + 1];
			}
			else
			{
				_phaseValsNoDefault = new int[_phaseItems.Count];
				choices = new string[_phaseItems.Count];
			}

			int iter = 0;

			if (containsDefault)
				AddPhaseChoice(true, DefaultPrefix, VALUE_DEFAULT, choices, ref iter);

			foreach (var item in _phaseItems)
				AddPhaseChoice(containsDefault, item.Description, item.Phase, choices, ref iter);

			return choices;
		}

		/// <summary>
		/// Reads the with-default array filled by GetPhaseChoices(true). The search starts at 1, so
		/// the default is reached only through isDefault.
		/// </summary>
		public bool LookupPhaseIndex(bool isDefault, int phase, out int index)
		{
			index = INDEX_NONE;

			if (isDefault)
			{
				index = 0;
				return true;
			}

			int count = _phaseValsWithDefault.GetLength(0);
			for (int i = 1; i < count; i++)
			{
				if (phase == _phaseValsWithDefault[i])
				{
					index = i;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Index 0 or an out-of-range index leaves the default outputs in place; only index 0
		/// returns true.
		/// </summary>
		public bool LookupPhaseValues(int index, out bool isDefault, out int phase)
		{
			isDefault = true;
			phase = VALUE_DEFAULT;

			if (index == 0)
				return true;

			if (index > 0 && index < _phaseValsWithDefault.Length)
			{
				isDefault = false;
				phase = _phaseValsWithDefault[index];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads the no-default array filled by GetPhaseChoices(false).
		/// </summary>
		public bool LookupPhaseIndex(int phase, out int index)
		{
			index = INDEX_NONE;

			int count = _phaseValsNoDefault.GetLength(0);
			for (int i = 0; i < count; i++)
			{
				if (phase == _phaseValsNoDefault[i])
				{
					index = i;
					return true;
				}
			}

			return false;
		}

		public bool LookupPhaseValues(int index, out int phase)
		{
			phase = VALUE_DEFAULT;

			if (index >= 0 && index < _phaseValsNoDefault.Length)
			{
				phase = _phaseValsNoDefault[index];
				return true;
			}

			return false;
		}

		#endregion

		#region Sales Tax Item Lists

		private void AddSTaxItemListChoice(string choice, string retVal, string[] choices, ref int iter)
		{
			choices[iter] = choice;
			_salesTaxItemListVals[iter] = retVal;
			iter++;
		}

		/// <summary>
		/// Opens the first sales tax item list context and sizes both arrays from its sibling
		/// count. It then walks with OpenNext until an error occurs or no context is assigned,
		/// using each list's name as both display text and value. If the first open fails, it
		/// returns null.
		/// </summary>
		public string[] GetSTaxItemListChoices()
		{
			string[] choices = null;

			int context;

            int iter = 0;
			ContextResult ret = OpenSTaxItemList(out context, null, null);
			if (ret == null && context != CONTEXT_UNASSIGNED)
			{
				STaxItemList_Context sTaxItemListContext = GetSTaxItemList(context);
				int size = sTaxItemListContext.GetSiblingCount();

				choices = new String[size];
				_salesTaxItemListVals = new string[size];

				for (; ret == null && context != CONTEXT_UNASSIGNED; ret = OpenNext(ref context, null))
				{
					sTaxItemListContext = GetSTaxItemList(context);
					AddSTaxItemListChoice(sTaxItemListContext.Name, sTaxItemListContext.Name, choices, ref iter);
				}
			}

			return choices;
		}

		#endregion
	}
}
