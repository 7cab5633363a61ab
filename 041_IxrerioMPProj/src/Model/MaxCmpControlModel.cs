/*
 * Models one row of the component maximums editor: an equipment component code with its
 * description, a maximum amount and a maximum percentage, bound to one ComponentMaxDoc. Code
 * changes go to the container through CmpItemSelectionChanged, and requests to focus fields or
 * open the component selector go out through the public delegates, each skipped when unset.
 * ShowCompSelect opens the selector, and its result comes back through ComponentSmartListClosed.
 * Amount and percentage stay in calc box sub-models until Save copies them, with the stored code,
 * into the ComponentMaxDoc.
 */
using System;
using System.Linq;
using Ixrerio.Data.Res;
using Core.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Ixrerio.MP.Proj.Presenter;
using Core.MP.Model;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using System.Collections.ObjectModel;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
namespace Ixrerio.MP.Proj.Model
{
    public class MaxCmpControlModel: IModel
    {
        public delegate void FocusCmpDelegate();
        public delegate void FocusAmountDelegate();
        public delegate void FocusItemDelegate();
        public delegate void CmpItemSelectionChangedDelegate(MaxCmpControlModel model);
        public delegate void ShowComponentSmartListDelegate(ComponentSelectPresenter presenter);

        public FocusCmpDelegate CallFocusCmp; 
        public FocusItemDelegate CallFocusItem;
        public FocusAmountDelegate CallFocusAmount;
        public CmpItemSelectionChangedDelegate CmpItemSelectionChanged;
        public ShowComponentSmartListDelegate ShowComponentSmartList;

        private ComponentMaxDoc _cmpMax;
        public IXm8State Xm8State;
        private PriceList _pl;
        private bool _showRemove;
        private bool _showBsc;
        /// <summary>
        /// Makes ComponentSmartListClosed act at most once per opening of the selector;
        /// ShowCompSelect clears it.
        /// </summary>
        private bool _slClosed;

        private string _cmpDispCode;
        private String _cmpDescText;
        private bool _removeVisible;
        internal delegate void OnPropertyChangedDelegate(String propertyName);
        OnPropertyChangedDelegate _propertyChanged;
        internal OnPropertyChangedDelegate PropertyChanged
        {
            set { _propertyChanged = value; }
            get { return _propertyChanged; }
        }



        /// <summary>
        /// Setting CmpDispCode here raises notifications, but no handler can be attached yet. The
        /// description is filled only when a price list is given and contains the code.
        /// </summary>
        public MaxCmpControlModel(IXm8State xm8State, [NotNullAttribute] ComponentMaxDoc cmpMax, PriceList pl, bool showRemove, bool showBsc)
        {
            Xm8State = xm8State;
            _cmpMax = cmpMax;
            _pl = pl;
            _showBsc = showBsc;
            var divTypeCode = DivType.GetDivTypeCode(DivTypeEnum.Equipment);
            CmpDispCode = Xm8State.Translator.CmpCodeToDisplay(divTypeCode, _cmpMax.Code);
            EquipmentComponentDoc eqp;
            if (pl != null)
            {
                if (_pl.GetEquipmentComponent(_cmpMax.Code, out eqp))
                {
                    CmpDescText = Xm8State.Translator.CmpDescToDisplay(divTypeCode, eqp.Code, eqp.Desc);
                }
            }
            
            _showRemove = showRemove;
            // Written to the field, so no notification is raised. The remove link shows only for a
            // row that has a code and was built with showRemove.
            _removeVisible = _cmpMax.Code.Length > 0 && _showRemove;

            InitializeProperties();
            InitializeSubModels();

            RemoveLabelText = RS.MAXIMUMS_REMOVE;
        }

        /// <summary>
        /// Lists the display form of every equipment code in the price list; the list stays empty
        /// when there is no price list.
        /// </summary>
        private void InitializeProperties()
        {
            DefaultSLOptions = new ObservableCollection<string>();
            EquipmentComponentDoc eqp;
            if (_pl != null  && _pl.PLDoc.Components.EquipmentComponents.GetFirst(out eqp))
            {
                do
                {
                    string code = Xm8State.Translator.CmpCodeToDisplay("E",eqp.Code);
                    DefaultSLOptions.Add(code);
                } while (_pl.PLDoc.Components.EquipmentComponents.GetNext(ref eqp));
            }
        }
        private void InitializeSubModels()
        {
            // Amount allows 0 to 999999999.99, and percentage allows 0 to 100 with reset to those
            // bounds; both use 10 digits and 2 decimals.
            CalcBoxModelAmount = new CalcBoxModel();
            CalcBoxModelAmount.DoubleVal = _cmpMax.Amount;
            CalcBoxModelAmount.MaxValue = 999999999.99;
            CalcBoxModelAmount.NumDigits = 10;
            CalcBoxModelAmount.NumDecimalPlaces = 2;
            CalcBoxModelAmount.MinValue = 0;
            CalcBoxModelAmount.ShowCalcButton = false;
            CalcBoxModelPercent = new CalcBoxModel();
            CalcBoxModelPercent.ResetToMinMax = true;
            CalcBoxModelPercent.DoubleVal = _cmpMax.Percentage;
            CalcBoxModelPercent.MaxValue = 100;
            CalcBoxModelPercent.NumDigits = 10;
            CalcBoxModelPercent.NumDecimalPlaces = 2;
            CalcBoxModelPercent.Format = CalcBoxFormat.Currency;
            CalcBoxModelPercent.MinValue = 0;
            CalcBoxModelPercent.ShowCalcButton = false;
        }


        internal CalcBoxModel CalcBoxModelAmount { get; private set; }
        internal CalcBoxModel CalcBoxModelPercent { get; private set; }
        /// <summary>
        /// These read the calc boxes, so they include unsaved edits; the container validates with
        /// them.
        /// </summary>
        public double Amount { get { return CalcBoxModelAmount.DoubleVal; } }
        public double Percent { get { return CalcBoxModelPercent.DoubleVal; } }
        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it notifies the view as
        /// "DispCode" and tells the container; listeners must use these strings, not the property
        /// names.
        /// </summary>
        internal String CmpDispCode
        {
            get { return _cmpDispCode; }
            set
            {
                if (_cmpDispCode != value)
                {
                    _cmpDispCode = value;

                    OnChange("DispCode");
                    OnCmpSelectionChanged();
                }
            }
        }
        internal String CmpDescText
        {
            get { return _cmpDescText; }
            set
            {
                _cmpDescText = value;
                OnChange("DispDescription");
            }
        }

        internal bool RemoveVisible
        {
            get { return _removeVisible; }
            set
            {
                _removeVisible = value;
                OnChange("RemoveLinkVisible");
            }
        }

        internal ComponentSelectModel CompSelModel { get; private set; }
        public ObservableCollection<String> DefaultSLOptions { get; set; }
        internal String RemoveLabelText { get; private set; }

        /// <summary>
        /// Returns false, opening nothing, when there is no price list or its name is empty. A
        /// non-blank current code becomes the preselected key.
        /// </summary>
        private bool SmartListClicked()
        {

            if (_pl == null || string.IsNullOrEmpty(_pl.PLDoc.PLInfo.Name))
                return false;

            CmpKeys cmpKeys = new CmpKeys();
            string divType = DivType.GetDivTypeCode(DivTypeEnum.Equipment);
            string code = CmpDispCode.Trim();
            if (code.Length > 0)
                cmpKeys.Add(divType, code);

            CompSelModel = new ComponentSelectModel(_pl, cmpKeys, SmartListModel.SLFlags.SL_NONE, DivTypeEnum.Equipment, Xm8State, _showBsc); // OPTN_ENABLED: no SLFlags member of that meaning, and nothing reads it
            return true;
        }
        private void OnChange(String prop)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(prop);
        }
        /// <summary>
        /// The stored code is written to the document at once, while amount and percentage wait for
        /// Save. The explicit OnCmpSelectionChanged lets the container hear the change even when
        /// the display code was already equal; when it did differ, the container is told twice.
        /// </summary>
        private void SetValues(String untranslatedCode, String translatedCode, String desc)
        {
            _cmpMax.Code = untranslatedCode;
            CmpDispCode = translatedCode;
            CmpDescText = desc;
            OnCmpSelectionChanged();
        }
        private void OnCmpSelectionChanged()
        {
            var handler = CmpItemSelectionChanged;
            if (handler != null)
                handler(this);
        }
        /// <summary>
        /// Because the code is now empty, RemoveVisible turns false; focus then moves to the amount
        /// field.
        /// </summary>
        private void Reset()
        {
            SetValues(string.Empty, string.Empty, string.Empty);
            RemoveVisible = (CmpDispCode.Length > 0 && _showRemove);
            var handler = CallFocusAmount;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Converts the displayed code back to stored form before writing it.
        /// </summary>
        public void Save()
        {
            _cmpMax.Code = Xm8State.Translator.CmpCodeFromDisplay(DivType.GetDivTypeCode(DivTypeEnum.Equipment), CmpDispCode);
            _cmpMax.Amount = CalcBoxModelAmount.DoubleVal;
            _cmpMax.Percentage = CalcBoxModelPercent.DoubleVal;
        }
        /// <summary>
        /// Acts only on an accepted dialog with exactly one selection whose code exists in the
        /// price list; otherwise the row is unchanged. _pl is used here unchecked, and
        /// ShowCompSelect opens the selector only when a price list exists.
        /// </summary>
        public void ComponentSmartListClosed(ComponentSelectModel model)
        {
            if (model != null && !_slClosed)
            {
                _slClosed = true;
                if (model.DialogAccepted && 1 == model.SelectedCmpKeys.Count)
                {
                    String cmp = model.SelectedCmpKeys.Get(0).Code;
                    String divType = DivType.GetDivTypeCode(model.Div);
                    String tempCode = Xm8State.Translator.CmpCodeFromDisplay(divType, cmp);
                    EquipmentComponentDoc obj;
                    if (_pl.GetEquipmentComponent(tempCode, out obj))
                    {
                        String desc = Xm8State.Translator.CmpDescToDisplay(divType, obj.Code, obj.Desc);
                        SetValues(tempCode, cmp, desc);

                        RemoveVisible = (CmpDispCode.Length > 0 && _showRemove);
                        var handler = CallFocusAmount;
                        if (handler != null)
                            handler();
                    }
                }
            }
        }

        /// <summary>
        /// Clears both the document and the displayed values. Clearing CmpDispCode also notifies
        /// the container.
        /// </summary>
        public void RemoveContent()
        {
            _cmpMax.Code = String.Empty;
            _cmpMax.Amount = 0;
            _cmpMax.Percentage = 0;
            CmpDispCode = String.Empty;
            CmpDescText = String.Empty;
            RemoveVisible = false;
            CalcBoxModelAmount.DoubleVal = 0;
            CalcBoxModelPercent.DoubleVal = 0;
        }

        public void ForceNewSelection()
        {
            Reset();
            ShowCompSelect();
        }

        /// <summary>
        /// Opens only when SmartListClicked prepared a model and a view handler is attached.
        /// _slClosed is cleared first, so the coming close gets processed.
        /// </summary>
        public void ShowCompSelect()
        {
            if (SmartListClicked())
            {
                ShowComponentSmartListDelegate handler = ShowComponentSmartList;
                if (handler != null)
                {
                    _slClosed = false;
                    handler(new ComponentSelectPresenter(CompSelModel, Xm8State));
                }
            }
        }

        public void Focus()
        {
            var handler = CallFocusItem;
            if (handler != null)
                handler();
        }
    }
}
