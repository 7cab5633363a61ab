/*
 * Holds the data behind a save-as dialog: the estimate name, project code, code mask, valuation
 * flag and the OK button controller that the presenter wires up. The constructor creates an empty
 * button list and, when asked, builds the valuation choices from the profile's methods table. It
 * then picks a default selection and decides whether the valuation controls are shown. When
 * showValuationsIfAllowed is false, ValuationItems stays null and both visibility flags stay
 * false.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Low.Model
{
    public class SaveAsModel : IModel
    {
        /// <summary>
        /// Xm8State must be assigned before SetValuationItems runs, because that method reads its
        /// CoreTables and availability.
        /// </summary>
        public SaveAsModel(IXm8State xm8State, bool showValuationsIfAllowed)
        {
            Xm8State = xm8State;
            ButtonList = new ButtonListModel();
            if (showValuationsIfAllowed)
            {
                SetValuationItems();
            }
        }

        /// <summary>
        /// Builds the valuation items by default.
        /// </summary>
        public SaveAsModel(IXm8State xm8State)
            : this(xm8State, true)
        {
        }
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal IXm8State Xm8State { get; private set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal ButtonListModel ButtonList { get; private set; }

        /// <summary>
        /// The presenter enables OkButton only while this holds non-blank text.
        /// </summary>
        public string EstimateName { get; set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal string Mask { get; set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal ButtonController OkButton { get; set; }

        /// <summary>
        /// Filled by the presenter from the name check result for every status, not only a
        /// successful one.
        /// </summary>
        public string ProjectCode { get; set; }

        public bool IsValuation { get; set; }

        /// <summary>
        /// Set by the presenter while a name check is pending so that a second OK press does
        /// nothing.
        /// </summary>
        internal bool IsSaving { get; set; }

        /// <summary>
        /// Adds one entry for each valuation type the profile allows, in a fixed order:
        /// agricultural, condo bare walls in, condo as built, manufactured home, commercial,
        /// residential. Each entry pairs a display string with its type.
        /// </summary>
        private void SetValuationItems()
        {
            ValuationItems = new ObservableCollection<Tuple<string, ValuationType>>();
            Core.Interface.ITables.ProfileMethods profileMethods = Xm8State.CoreTables.ProfileMethods;
            if (profileMethods.HasAgriculturalValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_AGR, ValuationType.Agricultural));
            }

            if (profileMethods.HasCondoBWIValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_CBWI, ValuationType.CondoBareWallsIn));
            }

            if (profileMethods.HasCondoABValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_CAB, ValuationType.CondoAsBuilt));
            }

            if (profileMethods.HasManHomeValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_MH, ValuationType.ManufacturedHome));
            }

            if (profileMethods.HasCommercialValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_COM, ValuationType.Commercial));
            }

            if (profileMethods.HasResidentialValuations)
            {
                ValuationItems.Add(new Tuple<string, ValuationType>(RS.XV_VAL_RES, ValuationType.Residential));
            }

            // The default is the last entry added, so residential wins whenever it is allowed.
            // With only agricultural and commercial allowed, commercial is chosen. With no entries
            // it falls back to Residential, even though that type is then not in the list.
            SelectedValuation = ValuationItems.Count > 0 ? ValuationItems.Last().Item2 : ValuationType.Residential;
            // Both flags come from one availability check, so the radio buttons are shown exactly
            // when the valuation controls are.
            IsValuationVisible = Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ValSaveCheckbox);
            AreRadioButtonsVisible = IsValuationVisible;
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal bool AreRadioButtonsVisible { get; private set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal bool IsValuationVisible { get; private set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal ObservableCollection<Tuple<string, ValuationType>> ValuationItems { get; private set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        internal ValuationType SelectedValuation { get; set; }
    }
}
