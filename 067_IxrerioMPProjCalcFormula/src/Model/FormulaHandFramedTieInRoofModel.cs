/*
 * Backs an edit form for the hand-framed tie-in roof formula by wrapping a FormulaHFTR built from
 * the given ABSymbolTree3Doc. It copies the stored inputs into bindable properties and writes them
 * back later. The constructor fills the two combo-box sources first and only then loads the stored
 * values, so saved selections replace the first-item defaults. Lengths and both combo selections
 * are held multiplied by 1524 and are divided by 1524 again on save, so a stored 2 shows as 3048
 * and goes back as 2. CheckForZero and ValidateValues report only success through their handlers,
 * and SaveOffVars pushes the values back and recalculates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Res = Ixrerio.Data.Res.RS;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Core.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaHandFramedTieInRoofModel : BaseFormulaControlModel
    {
        #region Properties
        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }
        protected FormulaHFTR FormulaHFTR { [NotNull]get; [NotNull]set; }
        /// <summary>
        /// Every value property here works the same way: the setter stores the value and raises
        /// OnChange with its own name so bound views refresh. It raises OnChange even when the new
        /// value equals the old one.
        /// </summary>
        public double RoofLength
        {
            [NotNull]get { return _roofLength; }
            [NotNull]set
            {
                // change function
                _roofLength = value;
                // change views
                OnChange("RoofLength");
            }
        }
        public double RafterLength
        {
            [NotNull]get { return _rafterLength; }
            [NotNull]set
            {
                // change function
                _rafterLength = value;
                // change views
                OnChange("RafterLength");
            }
        }
        public double FasciaLength
        {
            [NotNull]get { return _fasciaLength; }
            [NotNull]set
            {
                // change function
                _fasciaLength = value;
                // change views
                OnChange("FasciaLength");
            }
        }

        /// <summary>
        /// Item list for the rafter-center combo box, built from _rafterCenterList in
        /// UpdateViewComboBoxValues.
        /// </summary>
        internal List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]get { return _rafterCenterCBSource; }
            [NotNull]set
            {
                _rafterCenterCBSource = value;
                OnChange("RafterCenterCBSource");
            }
        }
        /// <summary>
        /// Selected rafter-center value in the same 1524-scaled units as the lengths: InitStorage
        /// multiplies FormulaHFTR.RafterCenter by 1524, and SaveOffVars divides it back.
        /// </summary>
        internal double RafterCenterCBSelectedValue
        {
            [NotNull]get { return _rafterCenterCBSelectedValue; }
            [NotNull]set
            {
                _rafterCenterCBSelectedValue = value;
                OnChange("RafterCenterCBSelectedValue");
            }
        }
        internal List<XPertItemsSource> RafterWidthCBSource
        {
            [NotNull]get { return _rafterWidthCBSource; }
            [NotNull]set
            {
                _rafterWidthCBSource = value;
                OnChange("RafterWidthCBSource");
            }
        }
        internal double RafterWidthCBSelectedValue
        {
            [NotNull]get { return _rafterWidthCBSelectedValue; }
            [NotNull]set
            {
                _rafterWidthCBSelectedValue = value;
                OnChange("RafterWidthCBSelectedValue");
            }
        }
        #endregion
        #region GlobalVars
        private double _roofLength;
        private double _rafterLength;
        private double _fasciaLength;
        private List<XPertItemsSource> _rafterCenterCBSource;
        private double _rafterCenterCBSelectedValue;
        private List<XPertItemsSource> _rafterWidthCBSource;
        private double _rafterWidthCBSelectedValue;
        #endregion

        #region Constructor
        /// <summary>
        /// The order matters here. UpdateViewComboBoxValues selects the first item of each list,
        /// and InitStorage then overwrites both selections with the stored values. In the opposite
        /// order, the stored selections would be replaced by the first items.
        /// </summary>
        public FormulaHandFramedTieInRoofModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaHFTR = new FormulaHFTR(storage);

            UpdateViewComboBoxValues();

            InitStorage();
        }
        #endregion

        /// <summary>
        /// Reads each stored input through FormulaHFTR and scales it by 1524, so a stored
        /// FasciaLength of 0.5 becomes 762. The checked cast makes a Count outside the int range
        /// throw OverflowException instead of wrapping into Quantity.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaHFTR.Alias;
            RoofLength = FormulaHFTR.RoofLength * 1524d;
            RafterWidthCBSelectedValue = FormulaHFTR.RafterWidth * 1524d;
            RafterLength = FormulaHFTR.RafterLength * 1524d;
            FasciaLength = FormulaHFTR.FasciaLength * 1524d;
            RafterCenterCBSelectedValue = FormulaHFTR.RafterCenter * 1524d;
            Quantity = checked((int)FormulaHFTR.Count);
        }

        public override string GetInfoTitle()
        {
            return Res.FRMLA_HFTR_DESC;
        }
        public override string GetInfoText()
        {
            return Res.PROJCALCFORMULA_UI_HFTR_INFO;
        }
        /// <summary>
        /// Returns the formula object's Answer as it is, without the 1524 scaling applied to the
        /// inputs.
        /// </summary>
        public override double Answer()
        {
            return FormulaHFTR.Answer;
        }
        /// <summary>
        /// Rejects a fascia longer than the roof. When CompareDoubles puts FasciaLength above
        /// RoofLength, it shows the message, returns focus with SetFocus when the box closes, and
        /// returns without calling HandleValidate, so the handler never receives false. Equal
        /// lengths pass.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            if (SysMath.CompareDoubles(FasciaLength, RoofLength) > 0)
            {
                string MessageError = "\n" + Res.PROJCALCFORMULA_UI_HFTR_LENGTH_ERROR;
                ShowMessage?.Invoke(false, MessageError, delegate (Result result, MessageBoxModel MessageBoxModel)
                {
                    SetFocus();
                });
                return;
            }
            HandleValidate?.Invoke(true);
        }
        
        /// <summary>
        /// Collects every problem into one message before showing it. An empty Name is reported and
        /// also replaced by FormulaHFTR.DfltName, so the name check passes on the next call; a zero
        /// Quantity is only reported. HandleZero is invoked, with true, only when neither problem
        /// was found.
        /// </summary>
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string messageError = "";
            if (string.IsNullOrEmpty(Name))
            {
                messageError += Res.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaHFTR.DfltName;
            }
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
            {
                messageError += "\n" + Res.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            if (messageError.Length > 0)
            {
                ShowMessage?.Invoke(false, messageError, delegate (Result result, MessageBoxModel MessageBoxModel)
                {
                    SetFocus();
                });

                return;
            }
            HandleZero?.Invoke(true);
        }

        /// <summary>
        /// Reverses InitStorage: each scaled value is divided by 1524 before it is written, so a
        /// RoofLength of 3048 is stored as 2. Calculate runs only after every input has been
        /// written, and SetAllVars follows it.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaHFTR.Alias = Name;
            FormulaHFTR.RoofLength = RoofLength / 1524d;
            FormulaHFTR.RafterWidth = RafterWidthCBSelectedValue / 1524d;
            FormulaHFTR.RafterLength = RafterLength / 1524d;
            FormulaHFTR.FasciaLength = FasciaLength / 1524d;
            FormulaHFTR.RafterCenter = RafterCenterCBSelectedValue / 1524d;
            FormulaHFTR.Count = Quantity;

            FormulaHFTR.Calculate();
            FormulaHFTR.SetAllVars();
        }

        // UPDATE COMBOBOX VALUES
        private void UpdateViewComboBoxValues()
        {
            // Builds each combo source from its list and preselects the first item. With an empty
            // list, the selection keeps its previous value, which is the field default of 0 when
            // called from the constructor.
            RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);

            if (RafterWidthCBSource.Count > 0)
            {
                RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;
            }
            
            RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (RafterCenterCBSource.Count > 0)
            {
                RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
            }
        }

    }
}
