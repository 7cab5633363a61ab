/*
 * Edits depreciation settings for one transfer item at a time during a global estimate change, and
 * can also apply the rest automatically. SetFieldsForCurrentItem snapshots the item into
 * _oldTrItem, applies the depreciation change and loads the UI properties while _fillingValues
 * blocks their write-back handlers. After loading, user edits flow through property setters and
 * the calc box event into ChangeItems.NewItem, and each edit is revalidated silently. OK, Skip and
 * OK-all run a validation that shows errors first. A commit happens only when the item differs
 * from the snapshot, and each commit is counted for Changed.
 */
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVDepreciationModel : PVBaseModel
    {
        #region Ctor

        public PVDepreciationModel( GlobalEstChangesItems items )
            : base( items )
        {
            // Init must run after the base constructor, because the depreciation default reads
            // EstData.Prm.
            Init();
        }

        #endregion Ctor

        #region Initialization

        private void Init()
        {
            InitDeprCalcBox();
            InitDepreciationList();
            InitUseList();

            // "To run automatically" is always possible, even with a single item
            OkAllButton.IsVisible = true;
        }

        private void InitDeprCalcBox()
        {
            // Currency format suits the Amount entry; the same box also holds the Percent value,
            // and the selected type decides how its text is read.
            DeprCalcBoxModel = new CalcBoxModel
                               {
                                   Format = CalcBoxFormat.Currency
                               };

            // Calc box edits reach the item only through this handler, which ignores changes made
            // while _fillingValues is set.
            DeprCalcBoxModel.ValueChanged += DeprCalcBoxModel_ValueChanged;
        }

        private void InitDepreciationList()
        {
            // The list order is the radio-button order shown to the user; PaidIfIncurred has no
            // numeric entry, so the calc box is hidden for it.
            _deprList.Clear();
            _deprList.Add( DeprecType.Percent );
            _deprList.Add( DeprecType.Amount );
            _deprList.Add( DeprecType.PaidIfIncurred );

            // Assigned to the field, not the property, so SelectedDepreciationChanged does not run
            // before any item is loaded.
            _selectedDepreciation = EstData.Prm.DefaultDepreciateByValue;
        }

        private void InitUseList()
        {
            // Index positions matter: 0 means "don't change" and 1 to 5 must match the switches in
            // the Use property, so inserting an entry here shifts every mapping.
            _useList.AddRange( new[]
                               {
                                   RS.PL_UI_EXT_DONT_CHANGE, 
                                   RS.DEPREC_USE_HEAVY, 
                                   RS.DEPREC_USE_INS_REPLACED,
                                   RS.DEPREC_USE_LIGHT, 
                                   RS.DEPREC_USE_NEW, 
                                   RS.DEPREC_USE_NORMAL
                               } );
        }

        #endregion Initialization

        #region Properties

        internal string OldDeprType
        {
            get
            {
                // Read from the snapshot taken before the change, so it always shows the item's
                // original recoverable state, not the one being edited.
                return ( _oldTrItem.Recoverable ) ? RS.DEPR_RECOVERABLE : RS.DEPR_NON_RECOVERABLE;
            }
        }

        internal string IgnoreItemDeprValue
        {
            get { return _ignoreItemDeprValue; }
            set
            {
                _ignoreItemDeprValue = value;
                OnChange( "IgnoreItemDeprValue" );
            }
        }

        internal string MaxDepreciation
        {
            get { return _maxDepreciation; }
            set
            {
                _maxDepreciation = value;
                OnChange( "MaxDepreciation" );
            }
        }

        /// <summary>
        /// Toggling this writes either the edited age or the snapshot age into the item, through
        /// ChangeAgeChanged.
        /// </summary>
        internal bool DoNotChangeAge
        {
            get { return _doNotChangeAge; }
            set
            {
                _doNotChangeAge = value;
                ChangeAgeChanged();
                OnChange( "DoNotChangeAge" );
            }
        }

        internal List<DeprecType> DeprList
        {
            get { return _deprList; }
        }

        internal List<string> UseList
        {
            get { return _useList; }
        }

        /// <summary>
        /// Setting the index writes the matching DeprecUse into the item before the change
        /// notification fires.
        /// </summary>
        internal int SelectedUseIndex
        {
            get { return _selectedUseIndex; }
            set
            {
                _selectedUseIndex = value;
                UseChanged();
                OnChange( "SelectedUseIndex" );
            }
        }

        internal DeprecType SelectedDepreciation
        {
            get { return _selectedDepreciation; }
            // The notification is raised before SelectedDepreciationChanged, so bound views see
            // the new type before the item and calc box visibility update.
            set
            {
                _selectedDepreciation = value;
                OnChange( "SelectedDepreciation" );
                SelectedDepreciationChanged();
            }
        }

        internal CalcBoxModel DeprCalcBoxModel
        {
            get { return _deprCalcBoxModel; }
            set
            {
                _deprCalcBoxModel = value;
                OnChange( "DeprCalcBoxModel" );
            }
        }

        internal string OldDepreciation
        {
            get { return _oldDepreciation; }
            set
            {
                _oldDepreciation = value;
                OnChange( "OldDepreciation" );
            }
        }

        internal double Age
        {
            get { return _age; }
            set
            {
                _age = value;
                AgeChanged();
                OnChange( "Age" );
            }
        }

        /// <summary>
        /// IsRecoverable and IsNonRecoverable share _isRecoverable, so setting one flips the other.
        /// While values are being filled, only the UI field changes and the item keeps its value.
        /// </summary>
        internal bool IsRecoverable
        {
            get { return _isRecoverable; }
            set
            {
                _isRecoverable = value;
                if ( !_fillingValues ) ChangeItems.NewItem.Recoverable = _isRecoverable;
                OnChange( "IsRecoverable" );
            }
        }

        internal bool IsNonRecoverable
        {
            get { return !_isRecoverable; }
            set
            {
                _isRecoverable = !value;
                if ( !_fillingValues ) ChangeItems.NewItem.Recoverable = _isRecoverable;
                OnChange( "IsNonRecoverable" );
            }
        }

        internal string DeprecResult
        {
            get { return _deprecResult; }
            set
            {
                _deprecResult = value;
                OnChange( "DeprecResult" );
            }
        }

        internal bool IsDeprCalcBoxVisible
        {
            get { return _isDeprCalcBoxVisible; }
            set
            {
                _isDeprCalcBoxVisible = value;
                OnChange( "IsDeprCalcBoxVisible" );
            }
        }

        /// <summary>
        /// True once at least one item has really been committed with a differing depreciation
        /// field; skipped and unchanged items do not count.
        /// </summary>
        public bool Changed
        {
            get { return _numModified > 0; }
        }

        private DeprecUse Use
        {
            get
            {
                // Maps the combo index to DeprecUse. Index 0 ("don't change") and index 5 both
                // yield Normal, so callers must check for index 0 before trusting this value, as
                // UseChanged does.
                switch ( _selectedUseIndex )
                {
                    case 1:
                        return DeprecUse.Heavy;
                    case 2:
                        return DeprecUse.InsReplaced;
                    case 3:
                        return DeprecUse.Light;
                    case 4:
                        return DeprecUse.New;
                }

                return DeprecUse.Normal;
            }

            set
            {
                // Inverse of the getter: Normal goes to 5, its list position. Any value not listed
                // leaves the index as it was.
                switch ( value )
                {
                    case DeprecUse.Heavy:
                        SelectedUseIndex = 1;
                        break;

                    case DeprecUse.InsReplaced:
                        SelectedUseIndex = 2;
                        break;

                    case DeprecUse.Light:
                        SelectedUseIndex = 3;
                        break;

                    case DeprecUse.New:
                        SelectedUseIndex = 4;
                        break;

                    case DeprecUse.Normal:
                        SelectedUseIndex = 5;
                        break;
                }
            }
        }

        #endregion Properties

        #region Overrides

        protected override void CommitChangesForCurrentItem()
        {
            TransferItemDoc ti = ChangeItems.NewItem;

            // The item counts as modified only if type, amount, age, use or recoverable status
            // differs from the snapshot. Doubles are compared with SysMath.CompareDoubles, not
            // with ==.
            if ( ti.DeprecType != _oldTrItem.DeprecType
                 || SysMath.CompareDoubles( ti.Deprec, _oldTrItem.Deprec ) != 0
                 || SysMath.CompareDoubles( ti.Age, _oldTrItem.Age ) != 0
                 || ti.DeprecUse != _oldTrItem.DeprecUse
                 || ti.Recoverable != _oldTrItem.Recoverable )
            {
                base.CommitChangesForCurrentItem();
                _numModified++;
            }
        }

        protected override bool CurrItemIsValid()
        {
            // Checks the new item against the depreciation options criteria; the third argument is
            // passed as null.
            return DeprOptItems.ItemFitsCriteria( EstData, ChangeItems.NewItemDoc, null, ChangeItems.NewRet );
        }

        protected override void SetFieldsForCurrentItem()
        {
            // Set before anything else so every property setter below updates only the UI and does
            // not write back into ChangeItems.NewItem.
            _fillingValues = true;

            base.SetFieldsForCurrentItem();

            var ti = ChangeItems.NewItem;

            // The clone is taken before MakeDepreciationChangesForCurrentItem runs, so _oldTrItem
            // keeps the pre-change values that commit comparison, OldDeprType, OldDepreciation and
            // the "don't change" fallbacks rely on.
            _oldTrItem = ti.Clone();

            ChangeItems.MakeDepreciationChangesForCurrentItem();

            // The limits must be set before anything reads _maxDepr or _maxAmt, including
            // SetMaxDepreciation below.
            CalcAndSetMaxDepreciation();

            SetDeprecInfo();

            OldDepreciation = MiscStrings.GetDepreciationString( _oldTrItem.Deprec, _oldTrItem.Age,
                                                                 _oldTrItem.DeprecType, _oldTrItem.DeprecUse );

            SelectedDepreciation = ti.DeprecType;

            DeprCalcBoxModel.DoubleVal = ti.Deprec;
            IsDeprCalcBoxVisible = (SelectedDepreciation != DeprecType.PaidIfIncurred);

            // When use changes are off, index 0 ("don't change") is shown; otherwise the combo
            // reflects the use already placed in the item.
            if ( Ret.ChangeUse )
            {
                Use = ti.DeprecUse;
            }
            else
            {
                SelectedUseIndex = 0;                
            }

            Age = ti.Age;

            // Loaded after Age so that DoNotChangeAge reflects the change options. With
            // _fillingValues set, neither setter touches the item here.
            DoNotChangeAge = !Ret.ChangeAge;

            SetMaxDepreciation();

            // Reassigned after SetMaxDepreciation has set the calc box maximum for the item's
            // type.
            DeprCalcBoxModel.DoubleVal = ti.Deprec;
            IsRecoverable = ti.Recoverable;

            FillDeprecResult();

            OnChange( "OldDeprType" );

            // From here on, UI edits write through to the item again.
            _fillingValues = false;
        }

        protected override void OnOK()
        {
            // Validation with errors shown; a failing entry keeps the dialog on the current item.
            if ( !ValidateDeprecCalcBox( true ) )
            {
                return;
            }

            base.OnOK();
        }

        protected override void OnOKAll()
        {
            if ( !ValidateDeprecCalcBox( true ) )
            {
                return;
            }

            // Cleared before the automatic run starts; the remaining items are then processed
            // without the per-item view.
            IsPV = false;

            RunRemainingChangesAutomatically();
        }

        protected override void OnSkip()
        {
            if ( !ValidateDeprecCalcBox( true ) )
            {
                return;
            }

            base.OnSkip();
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// Processes every remaining item on a BackgroundWorker without user input. It saves the
        /// current item, then steps with GotoNextItem, applies the depreciation change and saves
        /// only items the change affected. When the worker finishes, it closes with OK.
        /// </summary>
        private void RunRemainingChangesAutomatically()
        {
            GlobalEstChangesItems items = ChangeItems;

            // Don't respond to the event any more because 
            //  we are doing the work ourselves now.
            items.SelectedNextItem -= NextChangeItemSelected;

            // count is the progress bar maximum read before the run; the text shows "value of
            // count" as each item is reported.
            XactProgressBarModel progressModel = XactProgressBarModel;
            int count = progressModel.ProgressBarMaxValue;

            // All action buttons are hidden so the user cannot start another action while the
            // worker is running.
            IsOkAllButtonVisible = false;
            IsOkButtonVisible = false;
            IsSkipButtonVisible = false;
            IsAbortButtonVisible = false;

            ViewShouldBeClosed = false;

            // Switch to a background thread to do updating.
            BackgroundWorker bgWorker = new BackgroundWorker
                                        {
                                            WorkerReportsProgress = true,
                                            WorkerSupportsCancellation = false
                                        };

            DoWorkEventHandler workHandler = null;
            workHandler = ( ( e, x ) =>
                            {
                                // The handler detaches itself on its first call, so the worker
                                // never keeps a reference to this closure.
                                bgWorker.DoWork -= workHandler;

                                // Worker threads do not take the UI thread's culture, so it is set
                                // here so that any formatting done during saving matches the UI.
                                Thread.CurrentThread.CurrentCulture = Cultures.CurrentInfo;
                                Thread.CurrentThread.CurrentUICulture = Cultures.CurrentInfo;

                                // save the first item
                                items.SaveChanges();

                                while ( items.GotoNextItem() )
                                {
                                    // The percentage passed is integer arithmetic, for example
                                    // count 4 gives 25 * index, but progressHandler ignores it and
                                    // advances the bar by one for each report.
                                    bgWorker.ReportProgress( 100 / count * items.CurrentItemIndex );

                                    if ( items.MakeDepreciationChangesForCurrentItem() )
                                    {
                                        items.SaveChanges();
                                    }
                                }
                            } );

            bgWorker.DoWork += workHandler;

            // BackgroundWorker raises ProgressChanged and RunWorkerCompleted through the
            // SynchronizationContext captured by RunWorkerAsync, so these handlers can touch the
            // progress model and Close when started from the UI thread.
            ProgressChangedEventHandler progressHandler = ( e, x ) =>
                                                          {
                                                              progressModel.ProgressBarValue += 1;

                                                              progressModel.ProgressBarText =
                                                                  RS.ITEM_PROGRESS( progressModel.ProgressBarValue, count );
                                                          };
            bgWorker.ProgressChanged += progressHandler;

            RunWorkerCompletedEventHandler doneHandler = null;
            doneHandler = ( ( e, x ) =>
                            {
                                // Both remaining handlers are detached before Dispose, so the
                                // closed model keeps no ties to the worker.
                                bgWorker.RunWorkerCompleted -= doneHandler;
                                bgWorker.ProgressChanged -= progressHandler;

                                bgWorker.Dispose();

                                ViewShouldBeClosed = true;
                                Close( Result.OK );
                            } );
            bgWorker.RunWorkerCompleted += doneHandler;

            bgWorker.RunWorkerAsync();
        }

        private void SetPaidIfIncurred()
        {
            var ti = ChangeItems.NewItem;

            // The flag stays set only if the item is still PaidIfIncurred and the original item
            // already had it; switching to Percent or Amount clears it.
            ti.PaidIfIncurred = ( ti.DeprecType == DeprecType.PaidIfIncurred && _oldTrItem.PaidIfIncurred );
        }

        private void CalcAndSetMaxDepreciation()
        {
            // The percent limit is the smaller of the system setting and the estimate parameter;
            // for example 80 and 100 give 80. The amount limit depends on the current item.
            _maxDepr = Math.Min( EstData.Xm8State.SystemSettings.MaxDepreciationLimit, EstData.Prm.MaxDepPercent );
            _maxAmt = EstData.GetMaxDeprec( ChangeItems.NewItem );
        }

        private bool ValidateDeprecCalcBox( bool showError )
        {
            // Returns false while values are being loaded, so reactions fired during loading
            // neither validate nor refresh DeprecResult.
            if ( _fillingValues )
            {
                return false;
            }

            double deprec = 0d;
            string errMsg = string.Empty;

            switch ( SelectedDepreciation )
            {
                case DeprecType.Percent:
                    // Percent entry is clamped to _maxDepr, for example 95 becomes 80 when the
                    // limit is 80, and then the calc box text is parsed against the parameter's
                    // percent limit.
                    DeprCalcBoxModel.MaxValue = Convert.ToDouble( _maxDepr );

                    if ( DeprCalcBoxModel.DoubleVal > _maxDepr )
                    {
                        DeprCalcBoxModel.DoubleVal = _maxDepr;
                    }

                    EstData.CalculateDeprecPercent( DeprCalcBoxModel.Text, Xm8State, out deprec, out errMsg, 
                                                    EstData.Prm.MaxDepPercent );
                    break;

                case DeprecType.Amount:
                    // Amount entry is clamped to the item's maximum and then checked as a dollar
                    // value for the new item.
                    DeprCalcBoxModel.MaxValue = Convert.ToDouble( _maxAmt );

                    if ( DeprCalcBoxModel.DoubleVal > _maxAmt )
                    {
                        DeprCalcBoxModel.DoubleVal = _maxAmt;
                    }

                    double theDeprec = DeprCalcBoxModel.DoubleVal;

                    EstData.CalculateDeprecDollar( ChangeItems.NewItem, theDeprec, out deprec, out errMsg );
                    break;
            }

            // Only the error message decides validity; PaidIfIncurred has no case, so it leaves
            // errMsg empty and passes.
            if ( errMsg.Length > 0 )
            {
                if ( showError )
                {
                    // Errors are shown only when the caller asks and a view has attached
                    // ShowCalcBoxWarning.
                    if ( this.ShowCalcBoxWarning != null )
                    {
                        this.ShowCalcBoxWarning( errMsg );
                    }
                }

                return false;
            }

            FillDeprecResult();

            return true;
        }

        private void SetDeprecInfo()
        {
            // The displayed cap never exceeds 100 and falls back to 100 when EstData is null; for
            // example a parameter of 120 gives "100%".
            MaxDepreciation = Convert.ToString( Math.Min( 100, EstData?.Prm.MaxDepPercent ?? 100 ) ) + "%";

            if ( EstData != null )
            {
                // The threshold is shown in currency format only when that feature is available;
                // otherwise the fixed text "0.00" is shown.
                IgnoreItemDeprValue = Xm8State.IsAvailable( AvailableEnum.IgnoreItemDeprUnder )
                                          ? EstData.Prm.IgnoreItemDeprUnder.ToString( "C" )
                                          : "0.00";
            }
        }

        private void SetMaxDepreciation()
        {
            // PaidIfIncurred has no case, so the calc box keeps whatever maximum it had before.
            switch ( ChangeItems.NewItem.DeprecType )
            {
                case DeprecType.Percent:
                    DeprCalcBoxModel.MaxValue = _maxDepr;
                    break;

                case DeprecType.Amount:
                    DeprCalcBoxModel.MaxValue = _maxAmt;
                    break;
            }
        }

        private void FillDeprecResult()
        {
            var ti = ChangeItems.NewItem;

            ProjExtendedPriceCalculator ext = new ProjExtendedPriceCalculator( EstData );

            var ep = new ProjExtendedPriceData();

            // The shown result is the item's depreciation before add-ons, computed from its
            // current values, so it must be called after the item has been updated.
            double depreciation = ep.GetDepreciationBeforeAddons( ext, ti, ti.Act );

            DeprecResult = depreciation.ToString( "C2" );
        }

        private void SelectedDepreciationChanged()
        {
            // While loading, the item already holds its values; writing here would overwrite them
            // with UI fields that are only partly set.
            if ( _fillingValues ) return;

            // NOTE: This method has to be able to accommodate from the user first clicking on the 
            //       radio button, then typing the number, or first typing the number and then
            //       clicking on the radio button. On top of that, it's possible for the calcbox's
            //       default value to already be valid, so if the user types a number that matches
            //       the default value, it won't even fire the event that calls ValidateDeprecCalcBox. 
            //       So we want to be sure to update the new item's deprec value before testing its 
            //       validity -- maybe even more than once.

            var ti = ChangeItems.NewItem;
            // The type and the calc box value are both written before validation, because the user
            // may have typed the number before or after picking the type.
            ti.DeprecType = SelectedDepreciation;
            ti.Deprec = DeprCalcBoxModel.DoubleVal;

            SetPaidIfIncurred();

            // Silent validation only clamps and refreshes DeprecResult; the error is shown later,
            // at OK or Skip.
            ValidateDeprecCalcBox( false );
            IsDeprCalcBoxVisible = ( SelectedDepreciation != DeprecType.PaidIfIncurred );
        }

        private void ChangeAgeChanged()
        {
            if ( _fillingValues ) return;

            // Turning "don't change" on puts the snapshot age back into the item; turning it off
            // applies the age shown in the UI.
            ChangeItems.NewItem.Age = !DoNotChangeAge ? Age : _oldTrItem.Age;
        }

        private void AgeChanged()
        {
            if ( _fillingValues ) return;

            // The age is written into the item here whenever age changes are enabled.
            if ( !DoNotChangeAge )
            {
                ChangeItems.NewItem.Age = Age;
            }

            ValidateDeprecCalcBox( false );
        }

        private void UseChanged()
        {
            if ( _fillingValues ) return;

            // Index 0 means "don't change", so the item gets back the use it had before this step.
            ChangeItems.NewItem.DeprecUse = ( SelectedUseIndex > 0 ) ? Use : _oldTrItem.DeprecUse;
        }
        #endregion Methods

        #region EventHandlers

        private void DeprCalcBoxModel_ValueChanged( object sender, EventArgs e )
        {
            if ( _fillingValues ) return;

            // Unhooked while it runs, so clamping DoubleVal inside ValidateDeprecCalcBox cannot
            // re-enter this handler if it raises ValueChanged; it is re-hooked at the end.
            DeprCalcBoxModel.ValueChanged -= DeprCalcBoxModel_ValueChanged;

            ChangeItems.NewItem.Deprec = DeprCalcBoxModel.DoubleVal;

            ValidateDeprecCalcBox( false );

            DeprCalcBoxModel.ValueChanged += DeprCalcBoxModel_ValueChanged;
        }

        #endregion EventHandlers

        #region Members

        /// <summary>
        /// Set by the view to show a validation message; it may stay null, in which case errors
        /// fail without showing anything.
        /// </summary>
        internal Action<string> ShowCalcBoxWarning;

        private readonly List<DeprecType> _deprList = new List<DeprecType>();
        private readonly List<string> _useList = new List<string>();

        /// <summary>
        /// Snapshot of the item before this step's changes; it is reset each time
        /// SetFieldsForCurrentItem runs.
        /// </summary>
        private TransferItemDoc _oldTrItem;

        private CalcBoxModel _deprCalcBoxModel;

        private DeprecType _selectedDepreciation;
        private int _selectedUseIndex;
        private bool _doNotChangeAge;

        private string _maxDepreciation;
        private string _ignoreItemDeprValue;
        private string _oldDepreciation;

        private double _age;

        private double _maxDepr;
        private double _maxAmt;

        private bool _isRecoverable;

        private string _deprecResult;

        /// <summary>
        /// Guard that is true only inside SetFieldsForCurrentItem, where it stops every write-back
        /// handler and validation.
        /// </summary>
        private bool _fillingValues;
        private int _numModified;

        private bool _isDeprCalcBoxVisible;

        #endregion Members
    }
}
