/*
 * Backs the edit form for a hip roof of up to three sections, each with a length, width and rise,
 * plus a waste value, through a FormulaHRFW. Construction only keeps the storage; Initialized must
 * run next to create the formula and load the stored values. Every other override reads
 * FormulaHRFW, which is null until then. Lengths, widths and rises are scaled by 1524 on load and
 * divided back on save, while bundles, waste and the tie-in flags pass through unchanged.
 * ValidateValues requires sections 2 and 3 to be no wider than section 1, and CheckForZero rejects
 * an empty name or zero bundles.
 */
using System;

using Res = Ixrerio.Data.Res.RS;

using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaHipRoofSlopeModel : BaseFormulaControlModel
    {
        #region Properties
        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }
        protected FormulaHRFW FormulaHRFW { [NotNull]get; [NotNull]set; }
        #region Roof 1
        /// <summary>
        /// Like every value property here, the setter stores the value and raises OnChange with the
        /// property's own name, even when the value is unchanged.
        /// </summary>
        public double Roof1Length
        {
            [NotNull]get { return _roof1Length; }
            [NotNull]set
            {
                // change function
                _roof1Length = value;
                // change views
                OnChange("Roof1Length");
            }
        }
        /// <summary>
        /// Loaded from and saved to FormulaHRFW.Waste as it is, with no 1524 scaling and regardless
        /// of UserDefaultWaste.
        /// </summary>
        public double Waste
        {
            [NotNull]get { return _waste; }
            [NotNull]set
            {
                // change function
                _waste = value;
                // change views
                OnChange("Waste");
            }
        }
        public double Roof1Width
        {
            [NotNull]get { return _roof1Width; }
            [NotNull]set
            {
                // change function
                _roof1Width = value;
                // change views
                OnChange("Roof1Width");
            }
        }
        /// <summary>
        /// Rises use the same 1524 scaling as lengths and widths, so a stored rise of 0.25 shows as
        /// 381.
        /// </summary>
        public double Roof1Rise
        {
            [NotNull]get { return _roof1Rise; }
            [NotNull]set
            {
                // change function
                _roof1Rise = value;
                // change views
                OnChange("Roof1Rise");
            }
        }
        public double Roof2Rise
        {
            [NotNull]get { return _roof2Rise; }
            [NotNull]set
            {
                // change function
                _roof2Rise = value;
                // change views
                OnChange("Roof2Rise");
            }
        }
        public double Roof3Rise
        {
            [NotNull]get { return _roof3Rise; }
            [NotNull]set
            {
                // change function
                _roof3Rise = value;
                // change views
                OnChange("Roof3Rise");
            }
        }
        #endregion
        #region Roof 2
        public double Roof2Length
        {
            [NotNull]get { return _roof2Length; }
            [NotNull]set
            {
                // change function
                _roof2Length = value;
                // change views
                OnChange("Roof2Length");
            }
        }
        public double Roof2Width
        {
            [NotNull]get { return _roof2Width; }
            [NotNull]set
            {
                // change function
                _roof2Width = value;
                // change views
                OnChange("Roof2Width");
            }
        }

        #endregion
        #region Roof 3
        public double Roof3Length
        {
            [NotNull]get { return _roof3Length; }
            [NotNull]set
            {
                // change function
                _roof3Length = value;
                // change views
                OnChange("Roof3Length");
            }
        }
        public double Roof3Width
        {
            [NotNull]get { return _roof3Width; }
            [NotNull]set
            {
                // change function
                _roof3Width = value;
                // change views
                OnChange("Roof3Width");
            }
        }

        #endregion

        public double Bundles
        {
            [NotNull]get { return _bundles; }
            [NotNull]set
            {
                // change function
                _bundles = value;
                // change views
                OnChange("Bundles");
            }
        }

        /// <summary>
        /// Setting false also clears the second flag through its backing field, bypassing the
        /// IsSecondTieInRoof setter, so its two notifications are raised here. Setting true leaves
        /// the second flag unchanged.
        /// </summary>
        public bool IsTieInRoof
        {
            [NotNull]get { return _isTieInRoof; }
            [NotNull]set
            {
                _isTieInRoof = value;
                if (!value)
                {
                    _isSecondTieInRoof = false;
                    OnChange("IsSecondTieInRoof");
                    OnChange("AreBothTieInRoofs");
                }
                OnChange("IsTieInRoof");

            }
        }
        /// <summary>
        /// This setter doesn't check IsTieInRoof, so this flag alone can be true; AreBothTieInRoofs
        /// requires both flags.
        /// </summary>
        public bool IsSecondTieInRoof
        {
            [NotNull]get { return _isSecondTieInRoof; }
            [NotNull]set
            {
                _isSecondTieInRoof = value;
                OnChange("IsSecondTieInRoof");
                OnChange("AreBothTieInRoofs");
            }
        }

        /// <summary>
        /// Computed from the two flags; both flag setters raise its notification.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            [NotNull]get { return IsTieInRoof && IsSecondTieInRoof; }
        }
        /// <summary>
        /// Set only by Initialized; InitStorage and SaveOffVars leave it untouched.
        /// </summary>
        public bool UserDefaultWaste
        {
            [NotNull]get { return _userDefaultWaste; }
            [NotNull]set
            {
                // change function
                _userDefaultWaste = value;
                // change views
                OnChange("UserDefaultWaste");
            }
        }
        #endregion
        #region GlobalVars
        double _roof1Length;
        double _roof3Width;
        double _bundles;
        double _roof3Length;
        double _roof1Width;
        double _roof2Length;
        double _roof2Width;

        bool _isTieInRoof;
        bool _isSecondTieInRoof;

        double _roof1Rise;
        double _roof2Rise;
        double _roof3Rise;

        bool _userDefaultWaste;
        double _waste;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves FormulaHRFW unset; the formula object and the loaded values exist only after
        /// Initialized is called.
        /// </summary>
        public FormulaHipRoofSlopeModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
        }
        /// <summary>
        /// UserDefaultWaste comes from an ordinal, case-sensitive comparison, so hrfw or a null
        /// code gives false. The formula object is then created from Storage, and InitStorage loads
        /// it. Calling this again builds a fresh formula and reloads the stored values over any
        /// edits.
        /// </summary>
        public void Initialized([NotNull]string formula)
        {
            UserDefaultWaste = formula == "HRFW";
            FormulaHRFW = new FormulaHRFW(Storage);
            InitStorage();
        }

        /// <summary>
        /// Loads the flags first-then-second, so a stored second flag survives a false first flag:
        /// setting the first clears the second, then the next line restores it.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaHRFW.Alias;
            Roof1Length = FormulaHRFW.Roof1Length * 1524d;
            Roof1Width = FormulaHRFW.Roof1Width * 1524d;
            Roof1Rise = FormulaHRFW.Roof1Rise * 1524d;

            Roof2Length = FormulaHRFW.Roof2Length * 1524d;
            Roof2Width = FormulaHRFW.Roof2Width * 1524d;
            Roof2Rise = FormulaHRFW.Roof2Rise * 1524d;

            Roof3Length = FormulaHRFW.Roof3Length * 1524d;
            Roof3Width = FormulaHRFW.Roof3Width * 1524d;
            Roof3Rise = FormulaHRFW.Roof3Rise * 1524d;

            Bundles = FormulaHRFW.Bundle;
            IsTieInRoof = FormulaHRFW.IsRoof1TieIn;
            IsSecondTieInRoof = FormulaHRFW.IsRoof2TieIn;

            Waste = FormulaHRFW.Waste;
        }
        #endregion
        /// <summary>
        /// Returns the formula's Answer directly, with no 1524 scaling.
        /// </summary>
        public override double Answer()
        {
            return FormulaHRFW.Answer;
        }
        /// <summary>
        /// Checks Roof2Width first and stops if it exceeds Roof1Width, so the Roof3 check and its
        /// message come only once section 2 passes. Equal widths pass. On failure, HandleValidate
        /// is never called, and closing the message box returns focus through SetFocus.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            if (SysMath.CompareDoubles(Roof2Width, Roof1Width) > 0)
            {
                string MessageError = "\n" + Res.PROJCALCFORMULA_UI_HRF_ROOF2_ERROR;
                ShowMessage?.Invoke(false, MessageError, delegate (Result result, MessageBoxModel MessageBoxModel)
                {
                    SetFocus();
                });
                return;
            }
            if (SysMath.CompareDoubles(Roof3Width, Roof1Width) > 0)
            {
                string MessageError = "\n" + Res.PROJCALCFORMULA_UI_HRF_ROOF3_ERROR;
                ShowMessage?.Invoke(false, MessageError, delegate (Result result, MessageBoxModel MessageBoxModel)
                {
                    SetFocus();
                });
                return;
            }

            HandleValidate?.Invoke(true);
        }
        /// <summary>
        /// An empty Name is reported and replaced by FormulaHRFW.DfltName, so the next call passes
        /// that check; a zero Bundles value is reported with the quantity message. Both problems go
        /// into one message, and HandleZero gets true only when there was none.
        /// </summary>
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string messageError = "";
            if (string.IsNullOrEmpty(Name))
            {
                messageError += Res.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaHRFW.DfltName;
            }
            if (SysMath.CompareDoubles(Bundles, 0) == 0)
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
        /// Divides the nine dimensions by 1524, so 1524 becomes 1, while Bundles and Waste go back
        /// as entered. Calculate runs only after all of them are written, then SetAllVars follows.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaHRFW.Alias = Name;
            FormulaHRFW.Roof1Length = Roof1Length / 1524d;
            FormulaHRFW.Roof1Width = Roof1Width / 1524d;
            FormulaHRFW.Roof1Rise = Roof1Rise / 1524d;

            FormulaHRFW.Roof2Length = Roof2Length / 1524d;
            FormulaHRFW.Roof2Width = Roof2Width / 1524d;
            FormulaHRFW.Roof2Rise = Roof2Rise / 1524d;

            FormulaHRFW.Roof3Length = Roof3Length / 1524d;
            FormulaHRFW.Roof3Width = Roof3Width / 1524d;
            FormulaHRFW.Roof3Rise = Roof3Rise / 1524d;
            
            FormulaHRFW.Bundle = Bundles;
            FormulaHRFW.IsRoof1TieIn = IsTieInRoof;
            FormulaHRFW.IsRoof2TieIn = IsSecondTieInRoof;

            FormulaHRFW.Waste = Waste;

            FormulaHRFW.Calculate();
            FormulaHRFW.SetAllVars();
        }
    }
}
