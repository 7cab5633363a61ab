/*
 * Presenter for a fee entry control. It forwards property reads and writes to FeeControlModel,
 * relays model events to the view, and passes view events such as leaving a field or clicking
 * remove on to model methods. FeeDescChanged and RemoveLinkClicked subscribe directly on the
 * model's events. FocusOnItems is held by the presenter and re-raised from the model's
 * FocusOnItems event through FocusOnItemsHandler. The calc type and coverage setters call the
 * model's change handlers only when the selection really changes. The list properties flatten the
 * model's key/value collections into display strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Global.Presenter
{
    using Core.Sys;
    using Core.Interface.ITables;
    using Ixrerio.Data;
    using Interface.ITables;
    using Model;

    public class FeeControlPresenter : Presenter<FeeControlModel>
    {
        #region Events
        /// <summary>
        /// Subscriptions pass straight to the model's event, so handlers are stored on the model
        /// and receive whatever sender the model supplies.
        /// </summary>
        public event EventHandler FeeDescChanged
        {
            add { _model.FeeDescChanged += value; }
            remove { _model.FeeDescChanged -= value; }
        }

        public event EventHandler RemoveLinkClicked
        {
            add { _model.RemoveLinkClicked += value; }
            remove { _model.RemoveLinkClicked -= value; }
        }

        /// <summary>
        /// Presenter-owned handler list for FocusOnItems. The lock-free accessors below fill it,
        /// and FocusOnItemsHandler raises it.
        /// </summary>
        private EventHandler _focusOnItems = null;

        public event EventHandler FocusOnItems
        {
            // Compare-and-swap loop: combine onto a snapshot and publish only if the field is
            // unchanged, otherwise retry with the new value.
            add
            {
                EventHandler _delegatefocusonitems;

                do
                {
                    _delegatefocusonitems = _focusOnItems;

                    EventHandler _delegatenextfocusonitems = (EventHandler)System.Delegate.Combine(_delegatefocusonitems, value);

                    if (_delegatefocusonitems ==
                        System.Threading.Interlocked.CompareExchange<EventHandler>(ref _focusOnItems, _delegatenextfocusonitems, _delegatefocusonitems))
                    {
                        break;
                    }
                } while (true);
            }

            remove
            {
                EventHandler _delegatefocusonitems;

                do
                {
                    _delegatefocusonitems = _focusOnItems;

                    EventHandler _delegatenextfocusonitems = (EventHandler)System.Delegate.Remove(_delegatefocusonitems, value);

                    // A mismatch here means another thread changed the list after the snapshot, so
                    // the removal is recomputed from the current value.
                    if (_delegatefocusonitems ==
                        System.Threading.Interlocked.CompareExchange<EventHandler>(ref _focusOnItems, _delegatenextfocusonitems, _delegatefocusonitems))
                    {
                        break;
                    }
                } while (true);
            }
        }

        #endregion

        #region PLFeeControl Properties

        public string DescText
        {
            get
            {
                return _model.DescText;
            }

            set
            {
                // A null from the view is stored as an empty string. ItemsText and RemoveText
                // follow the same rule, so the model never holds null for these.
                _model.DescText = value ?? "";
            }
        }

        public string CalcTypeItem
        {
            get
            {
                return _model.CalcTypeItem ;
            }

            set
            {
                // The value is compared first, so rebinding the same selection does not re-run
                // CalcTypeSelectedValueChanged. The handler runs after the new value is stored.
                if ( _model.CalcTypeItem != value ) {
                    _model.CalcTypeItem = value;
                    _model.CalcTypeSelectedValueChanged();
                }
            }
        }

        public double Amount
        {
            get
            {
                return _model.Amount;
            }

            set
            {
                _model.Amount = value;
            }
        }

        public string CoverageItem
        {
            get
            {
                return _model.CoverageItem;
            }

            set
            {
              // Same guard as CalcTypeItem: CoverageSelectedIndexChanged runs only on a real
              // change and sees the new value.
              if (_model.CoverageItem != value) {
                  _model.CoverageItem = value;
                  _model.CoverageSelectedIndexChanged();
              }
            }
        }

        public string ItemsText
        {
            get
            {
                return _model.ItemsText;
            }
            set
            {
                _model.ItemsText = value ?? "";
            }
        }

        public PermitFeeTaxAsType TaxAsItem
        {
            get
            {
                return _model.TaxAsItem;
            }
            set
            {
                _model.TaxAsItem = value;
            }
        }

        public string TagItem
        {
            get
            {
                return _model.TagItem;
            }

            set
            {
                _model.TagItem = value;
            }
        }

        public bool ApplyAddonsItem
        {
            get
            {
                return _model.ApplyAddonsItem;
            }

            set
            {
                _model.ApplyAddonsItem = value;
            }
        }

        public double MaxValue
        {
            get
            {
                return _model.MaxValue;
            }

            set
            {
                _model.MaxValue = value;
            }
        }
        #endregion


        #region PLFeeControl Accessors

        public string RemoveText
        {
            get
            {
                return _model.RemoveText;
            }
            set
            {
                _model.RemoveText = value ?? "";
            }
        }

        /// <summary>
        /// A new list is built on each read from the Value of every model pair, with keys dropped.
        /// Order follows the model's enumeration.
        /// </summary>
        public List<string> CalcTypeList
        {
            get
            {
                var results = new List<string>();
                foreach( var item in _model.CalcTypeList)
                {
                    results.Add(item.Value);
                }
                return results;
            }
        }

        public List<string> CoverageList
        {
            get
            {
                var results = new List<string>();
                foreach( var item in _model.CoverageList)
                {
                    // Coverage entries may be int-keyed or string-keyed pairs; each kind
                    // contributes its Value, and entries of any other type are skipped. For
                    // example, (1,"A") and ("x","B") yield ["A","B"].
                    if (item is KeyValuePair<int, string>)
                    {
                        results.Add(((KeyValuePair<int, string>)item).Value);
                    }
                    if (item is KeyValuePair<string, string>)
                    {
                        results.Add(((KeyValuePair<string, string>)item).Value);
                    }
                }
                return results;
            }
        }

        public Dictionary<string, PermitFeeTaxAsType> TaxAsList
        {
            get
            {
                return _model.TaxAsList;
            }
        }

        public ObservableCollection<string> TagList
        {
            get
            {
                return _model.TagList;
            }
        }

        public Dictionary<string, bool> ApplyAddonsList
        {
            get
            {
                return _model.ApplyAddonsList;
            }
        }


        public bool CoverageVisible
        {
            get { return _model.CoverageVisible; }
        }

        public bool ItemsVisible
        {
            get { return _model.ItemsVisible; }

        }

        public bool TaxAsVisible
        {
            get { return _model.TaxAsVisible; }
        }

        public bool ApplyAddonsVisible
        {
            get { return _model.ApplyAddonsVisible; }
        }

        public bool MaxVisible
        {
            get { return _model.MaxVisible; }
        }

        public bool TagVisible
        {
            get { return _model.TagVisible; }
        }

        public bool TagOrItemsVisible
        {
            // True when either the tag or the items field is visible, computed from the two model
            // flags on each read.
            get { return _model.TagVisible || _model.ItemsVisible; }
        }

        public bool RemoveVisible
        {
            get
                { return _model.RemoveVisible; }
        }

        public bool MaxEnabled
        {
            get { return _model.MaxEnabled; }
        }

        public bool TagEnabled
        {
            get { return _model.TagEnabled; }
        }

        public bool ItemsEnabled
        {
            get { return _model.ItemsEnabled; }
        }

        public bool CoverageEnabled
        {
            get { return _model.CoverageEnabled; }
        }

        public NumberBoxFormat AmountFormat
        {
            get
            {
                return _model.AmountFormat;
            }
        }

        public double AmountMinValue
        {
            get { return _model.AmountMinValue; }
        }

        public double AmountMaxValue
        {
            get { return _model.AmountMaxValue; }
        }

        public bool ShowOnP
        {
            get { return _model.ShowOnP; }
        }

        public bool ShowRemove
        {
            get { return _model.ShowRemove; }
        }

        public int RemoveWidth
        {
            get { return _model.RemoveWidth; }
            set { _model.RemoveWidth = value; }
        }

        public IXm8State XState
        {
            get { return _model.XState; }
        }

        public string Description
        {
            get { return _model.Description; }
        }

        public string Title
        {
            get { return _model.Title; }
        }

        public string AddLabel
        {
            get { return _model.AddLabel; }
        }

        public string CalcLabel
        {
            get { return _model.CalcLabel; }
        }

        public string AmountLabel
        {
            get { return _model.AmountLabel; }
        }

        public string TaxAsLabel
        {
            get { return _model.TaxAsLabel; }
        }

        public string ItemsListLabel
        {
            get { return _model.ItemsListLabel; }
        }

        public string ButtonNotesText
        {
            get { return _model.ButtonNotesText; }
        }

        public string MaxLabel
        {
            get { return _model.MaxLabel; }
        }

        #endregion

        /// <summary>
        /// Hooks the model's change notifications into OnChange and its focus requests into
        /// FocusOnItemsHandler, so both work from construction onward.
        /// </summary>
        public FeeControlPresenter(FeeControlModel model)
            : base(model)
        {
            // put hooks into the model
            _model.PropertyChanged += new FeeControlModel.OnPropertyChangedDelegate(OnChange);
            _model.FocusOnItems += FocusOnItemsHandler;
        }

        public override void Initialized()
        {
            // Sends one notification with an empty property name once the presenter is
            // initialized.
            OnChange(String.Empty);
        }

        internal void FocusOnItemsHandler(object sender, EventArgs e)
        {
            // The event is raised only when a handler is attached, and the model's sender and
            // arguments are passed through unchanged.
            if (_focusOnItems != null)
            {
                _focusOnItems(sender, e);
            }
        }


        /// <summary>
        /// View edits reach the model with the current text, so the model handles the description
        /// change itself.
        /// </summary>
        public void DescTextChanged([NotNull]string currentText, EventArgs e)
        {
            _model.DescTextChanged(currentText, e);
        }

        /// <summary>
        /// Only the model call matters here; sender and args are ignored, while RemoveButtonClicked
        /// passes them on.
        /// </summary>
        public void ItemsLeave(object sender, EventArgs e)
        {
            _model.ItemsLeave();
        }

        public void RemoveButtonClicked(object sender, EventArgs e)
        {
            _model.RemoveButtonClicked(sender, e);
        }

        public void TagLeave(object sender, EventArgs e)
        {
            _model.TagLeave();
        }

        /// <summary>
        /// Availability is answered by the model's XState, so this returns whatever that state
        /// reports for the given enum value.
        /// </summary>
        public bool IsAvailable(AvailableEnum enumAvailable)
        {
            return this.XState.IsAvailable(enumAvailable);
        }
    }
}
