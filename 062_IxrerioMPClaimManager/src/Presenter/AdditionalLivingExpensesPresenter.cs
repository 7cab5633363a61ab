/*
 * Binds the additional-living-expenses claim form to its model. Most properties read and write
 * same-named model members directly. The presenter adds three things: radio-button logic for
 * residence type, change notices for the loss totals, and a fixed one-item merge document list.
 * Residence type is a single model enum exposed as four bool properties. Setting one of them to
 * true stores that enum value and raises notices, while setting false does nothing. Each normal or
 * incurred expense setter stores its value and then raises the notice for its column total and for
 * the grand total. All three totals are read back from the model, and Refresh has the model
 * recompute them before the base refresh runs.
 */
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AdditionalLivingExpensesPresenter : ClaimManagerPresenter<AdditionalLivingExpensesModel, AdminFlag>
    {
        #region Constants

        /// <summary>
        /// These strings are passed to OnChange and must equal the names of the NormalTotal,
        /// IncurredTotal and AdditionalLivingExpenseLossTotal properties, or bound totals will not
        /// update.
        /// </summary>
        public const string NORMALTOTAL = "NormalTotal";
        public const string INCURREDTOTAL = "IncurredTotal";
        public const string ADDLLIVINGEXPENSETOTAL = "AdditionalLivingExpenseLossTotal";

        #endregion Constants

        public AdditionalLivingExpensesPresenter(AdditionalLivingExpensesModel model) : base(model)
        {
            // Header is set before Documents because the single merge item takes its name from it.
            Header = RS.ADDITIONAL_LIVING_EXPENSES;
            // This only changes anything when the condition is true, because the setter ignores
            // false. For example, OTHER with empty text becomes Family, while OTHER with the text
            // "Condo" stays OTHER.
            OneFamilyChecked = _model.ResidenceType == ResidenceTypeEnum.OTHER && 
                               string.IsNullOrEmpty(_model.OtherResidenceTypeAsString);
            // The merge list is one claim-report item built from the header and the model's
            // template.
            Documents =
                new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>
                    {new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)};
        }

        /// <summary>
        /// Identifies this form to the base presenter as the ALE admin form.
        /// </summary>
        public override AdminFlag Type
        {
            get { return AdminFlag.ALE; }
        }


        public override void Initialized()
        {
            // Applies when the model's residence type matches none of the four buttons. Family is
            // chosen so that one radio button is always checked.
            if(!OneFamilyChecked && !DuplexChecked && !ApartmentChecked && !OtherRadioBtnChecked)
            {
                OneFamilyChecked = true;
            }
        }

        #region Model Props

        public bool IsGaltavex
        {
            get
            {
                return _model.IsGaltavex;
            }
        }


        public string InsuredNameText
        {
            get { return _model.InsuredNameText; }
        }

        /// <summary>
        /// Picks the property address from the client's address list using RS.XC_CM_PROPERTY as the
        /// key, through the base GetAddress helper.
        /// </summary>
        public string PolicyAddress
        {
            get { return GetAddress(_model.EstData.Client.Addresses, RS.XC_CM_PROPERTY); }
        }


        public string InsuredsOccupationText
        {
            get { return _model.InsuredsOccupationText; }
            set { _model.InsuredsOccupationText = value; }
        }

        public string SpouseOccupationText
        {
            get { return _model.SpouseOccupationText; }
            set { _model.SpouseOccupationText = value; }
        }

        public string OurFileText
        {
            get { return _model.OurFileText; }
        }

        public string DateOfLossText
        {
            // Read from the estimate's admin data rather than the model, then formatted by the
            // base GetFormattedDate.
            get { return GetFormattedDate(EstData.Adm.DateOfLoss); }
        }

        public string FormNumberText
        {
            get { return _model.FormNumberText; }
        }


        public string TemporaryAddress1
        {
            get { return _model.TemporaryAddress1; }
            set { _model.TemporaryAddress1 = value; }
        }

        public string TemporaryAddress2
        {
            get { return _model.TemporaryAddress2; }
            set { _model.TemporaryAddress2 = value; }
        }

        public double FamilyIncome
        {
            get { return _model.FamilyIncome; }
            set { _model.FamilyIncome = value; }
        }

        public string TempPhone
        {
            get { return _model.TempPhone; }
            set { _model.TempPhone = value; }
        }

        public string TempPhoneExt
        {
            get { return _model.TempPhoneExt; }
            set { _model.TempPhoneExt = value; }
        }


        public string InsuredBusinessPhone
        {
            // Read-only, unlike the spouse's business phone below, which can be edited.
            get { return _model.InsuredBusinessPhone; }
        }

        public string InsuredBusinessPhoneExt
        {
            get { return _model.InsuredBusinessPhoneExt; }
        }

        public string SpouseBusinessPhone
        {
            get { return _model.SpouseBusinessPhone; }
            set { _model.SpouseBusinessPhone = value; }
        }

        public string SpouseBusinessPhoneExt
        {
            get { return _model.SpouseBusinessPhoneExt; }
            set { _model.SpouseBusinessPhoneExt = value;}
        }

        /// <summary>
        /// None of the four residence bools is stored anywhere; each getter compares the single
        /// model enum, so checking one button clears the others.
        /// </summary>
        public bool OneFamilyChecked
        {
            get
            {
                return _model.ResidenceType == ResidenceTypeEnum.Family;
            }
            set
            {
                if(value)
                {
                    _model.ResidenceType = ResidenceTypeEnum.Family;
                    // OtherRadioBtnChecked is also raised so its bindings refresh when the type
                    // moves away from OTHER.
                    OnChange("OneFamilyChecked");
                    OnChange("OtherRadioBtnChecked");
                }
            }
        }
        public bool DuplexChecked
        {
            get { return _model.ResidenceType == ResidenceTypeEnum.Duplex;}
            set
            {
                if (value)
                {
                    _model.ResidenceType = ResidenceTypeEnum.Duplex;
                    OnChange("DuplexChecked");
                    OnChange("OtherRadioBtnChecked");
                }
            }
        }
        public bool ApartmentChecked
        {
            get{ return _model.ResidenceType == ResidenceTypeEnum.Apartment;}
            set
            {
                if (value)
                {
                    _model.ResidenceType = ResidenceTypeEnum.Apartment;
                    OnChange("ApartmentChecked");
                    OnChange("OtherRadioBtnChecked");
                }
            }
        }
        /// <summary>
        /// This setter raises only its own notice.
        /// </summary>
        public bool OtherRadioBtnChecked
        {
            get{ return _model.ResidenceType == ResidenceTypeEnum.OTHER;}
            set
            {
                if (value)
                {
                    _model.ResidenceType = ResidenceTypeEnum.OTHER;
                    OnChange("OtherRadioBtnChecked");
                }
            }
        }
        /// <summary>
        /// The getter hides the stored text unless the type is OTHER. The setter always writes the
        /// model, so switching to another type does not erase the text here.
        /// </summary>
        public string OtherResidenceTypeAsString
        {
            get
            {
                // For example, with Duplex selected the getter returns "" whatever text was typed
                // earlier.
                return _model.ResidenceType != ResidenceTypeEnum.OTHER ? "" : _model.OtherResidenceTypeAsString;
            }
            set
            {
                _model.OtherResidenceTypeAsString = value;
            }
        }

        public string RCVText
        {
            get { return _model.RCVText; }
        }

        public string ACVText
        {
            get { return _model.ACVText; }
        }

        public string InsuranceCarried
        {
            get { return _model.InsuranceCarried; }
        }

        public string EstimatedLossText
        {
            get { return _model.EstimatedLossText; }
        }




        /// <summary>
        /// Rental value, room and occupant counts, and contents value raise no notices because they
        /// do not feed the totals shown here.
        /// </summary>
        public double RentalValue
        {
            get { return _model.RentalValue; }
            set { _model.RentalValue = value; }
        }



        public int NumOfRooms
        {
            get { return _model.NumOfRooms; }
            set { _model.NumOfRooms = value; }
        }

        public int NumberLivingAtLocation
        {
            get { return _model.NumberLivingAtLocation; }
            set { _model.NumberLivingAtLocation = value; }
        }

        public double ContentsValue
        {
            get { return _model.ContentsValue; }
            set { _model.ContentsValue = value; }
        }

        public string TimeToRestoreText
        {
            get { return _model.TimeToRestoreText; }
            set { _model.TimeToRestoreText = value; }
        }



        /// <summary>
        /// Agreement flags pass straight through without notices.
        /// </summary>
        public bool InsuredAgreedChecked
        {
            get { return _model.InsuredAgreedChecked; }
            set { _model.InsuredAgreedChecked = value; }
        }

        public bool ContractorAgreedChecked
        {
            get { return _model.ContractorAgreedChecked; }
            set { _model.ContractorAgreedChecked = value; }
        }

        #region Loss Recap Setters and Getters

        /// <summary>
        /// In the loss recap below, every Normal setter raises NormalTotal and every Incurred
        /// setter raises IncurredTotal, and both raise the grand total. The presenter does no
        /// arithmetic and simply re-reads the totals from the model.
        /// </summary>
        public double HousingNormalVal
        {
            get { return _model.HousingNormalVal; }
            set
            {
                _model.HousingNormalVal = value;
                // Raising the notice after storing the value means the total getter reads the new
                // entry.
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HousingIncurredVal
        {
            get { return _model.HousingIncurredVal; }
            set
            {
                _model.HousingIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HousingTempNormalVal
        {
            get { return _model.HousingTempNormalVal; }
            set
            {
                _model.HousingTempNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HousingTempIncurredVal
        {
            get { return _model.HousingTempIncurredVal; }
            set { _model.HousingTempIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HousingOtherNormalVal
        {
            get { return _model.HousingOtherNormalVal; }
            set
            {
                _model.HousingOtherNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HousingOtherIncurredVal
        {
            get { return _model.HousingOtherIncurredVal; }
            set { _model.HousingOtherIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        /// <summary>
        /// The descriptive text for an "other" line affects no total, so its setter raises no
        /// notice.
        /// </summary>
        public string HousingOtherText
        {
            get { return _model.HousingOtherText; }
            set { _model.HousingOtherText = value; }
        }

        public double UtilitiesNormalVal
        {
            get { return _model.UtilitiesNormalVal; }
            set
            {
                _model.UtilitiesNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double UtilitiesIncurredVal
        {
            get { return _model.UtilitiesIncurredVal; }
            set
            {
                _model.UtilitiesIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HeatNormalVal
        {
            get { return _model.HeatNormalVal; }
            set
            {
                _model.HeatNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double HeatIncurredVal
        {
            get { return _model.HeatIncurredVal; }
            set
            {
                _model.HeatIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ElectricAndGasNormalVal
        {
            get { return _model.ElectricAndGasNormalVal; }
            set
            {
                _model.ElectricAndGasNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ElectricAndGasIncurredVal
        {
            get { return _model.ElectricAndGasIncurredVal; }
            set { _model.ElectricAndGasIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double WaterNormalVal
        {
            get { return _model.WaterNormalVal; }
            set
            {
                _model.WaterNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double WaterIncurredVal
        {
            get { return _model.WaterIncurredVal; }
            set
            {
                _model.WaterIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TelephoneNormalVal
        {
            get { return _model.TelephoneNormalVal; }
            set
            {
                _model.TelephoneNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TelephoneIncurredVal
        {
            get { return _model.TelephoneIncurredVal; }
            set
            {
                _model.TelephoneIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        /// <summary>
        /// The model member is spelled UtilitesOtherNormalVal. The presenter exposes it under a
        /// different spelling, so bindings use the presenter name.
        /// </summary>
        public double UtilitiesOtherNormalVal
        {
            get { return _model.UtilitesOtherNormalVal; }
            set
            {
                _model.UtilitesOtherNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double UtilitiesOtherIncurredVal
        {
            // This model member is spelled UtilitiesOtherIncurredVal, unlike its normal
            // counterpart.
            get { return _model.UtilitiesOtherIncurredVal; }
            set
            {
                _model.UtilitiesOtherIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public string UtilitiesOtherText
        {
            // Reads the model's UtilitesOtherText, which uses the same spelling as the normal
            // value.
            get { return _model.UtilitesOtherText; }
            set { _model.UtilitesOtherText = value; }
        }

        public double FoodNormalVal
        {
            get { return _model.FoodNormalVal; }
            set
            {
                _model.FoodNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double FoodIncurredVal
        {
            get { return _model.FoodIncurredVal; }
            set
            {
                _model.FoodIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        /// <summary>
        /// The residence and motel food lines add to the same totals as the general food line.
        /// </summary>
        public double ResidenceFoodNormalVal
        {
            get { return _model.ResidenceFoodNormalVal; }
            set
            {
                _model.ResidenceFoodNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ResidenceFoodIncurredVal
        {
            get { return _model.ResidenceFoodIncurredVal; }
            set
            {
                _model.ResidenceFoodIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double MotelFoodNormalVal
        {
            get { return _model.MotelFoodNormalVal; }
            set
            {
                _model.MotelFoodNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double MotelFoodIncurredVal
        {
            get { return _model.MotelFoodIncurredVal; }
            set
            {
                _model.MotelFoodIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double FoodOtherNormalVal
        {
            get { return _model.FoodOtherNormalVal; }
            set
            {
                _model.FoodOtherNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double FoodOtherIncurredVal
        {
            get { return _model.FoodOtherIncurredVal; }
            set
            {
                _model.FoodOtherIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public string FoodOtherText
        {
            get { return _model.FoodOtherText; }
            set { _model.FoodOtherText = value; }
        }

        /// <summary>
        /// The service lines (laundry, dry cleaning and other) follow the same notice pattern.
        /// </summary>
        public double ServicesNormalVal
        {
            get { return _model.ServicesNormalVal; }
            set
            {
                _model.ServicesNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ServicesIncurredVal
        {
            get { return _model.ServicesIncurredVal; }
            set
            {
                _model.ServicesIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double LaundryNormalVal
        {
            get { return _model.LaundryNormalVal; }
            set
            {
                _model.LaundryNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double LaundryIncurredVal
        {
            get { return _model.LaundryIncurredVal; }
            set
            {
                _model.LaundryIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double DryCleaningNormalVal
        {
            get { return _model.DryCleaningNormalVal; }
            set
            {
                _model.DryCleaningNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double DryCleaningIncurredVal
        {
            get { return _model.DryCleaningIncurredVal; }
            set
            {
                _model.DryCleaningIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ServicesOtherNormalVal
        {
            get { return _model.ServicesOtherNormalVal; }
            set
            {
                _model.ServicesOtherNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double ServicesOtherIncurredVal
        {
            get { return _model.ServicesOtherIncurredVal; }
            set
            {
                _model.ServicesOtherIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public string ServicesOtherText
        {
            get { return _model.ServicesOtherText; }
            set { _model.ServicesOtherText = value; }
        }

        /// <summary>
        /// The transportation lines (automobile, taxi and other) follow the same notice pattern.
        /// </summary>
        public double TransportationNormalVal
        {
            get { return _model.TransportationNormalVal; }
            set
            {
                _model.TransportationNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TransportationIncurredVal
        {
            get { return _model.TransportationIncurredVal; }
            set
            {
                _model.TransportationIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double AutomobileNormalVal
        {
            get { return _model.AutomobileNormalVal; }
            set
            {
                _model.AutomobileNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double AutomobileIncurredVal
        {
            get { return _model.AutomobileIncurredVal; }
            set
            {
                _model.AutomobileIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TaxiNormalVal
        {
            get { return _model.TaxiNormalVal; }
            set
            {
                _model.TaxiNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TaxiIncurredVal
        {
            get { return _model.TaxiIncurredVal; }
            set
            {
                _model.TaxiIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TransOtherNormalVal
        {
            get { return _model.TransOtherNormalVal; }
            set
            {
                _model.TransOtherNormalVal = value;
                OnChange(NORMALTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public double TransOtherIncurredVal
        {
            get { return _model.TransOtherIncurredVal; }
            set
            {
                _model.TransOtherIncurredVal = value;
                OnChange(INCURREDTOTAL);
                OnChange(ADDLLIVINGEXPENSETOTAL);
            }
        }

        public string TransOtherText
        {
            get { return _model.TransOtherText; }
            set { _model.TransOtherText = value; }
        }
        /// <summary>
        /// Sum of the normal column as computed by the model. It is refreshed in the view only
        /// through the NORMALTOTAL notices above.
        /// </summary>
        public double NormalTotal
        {
            get { return _model.NormalTotal; }
        }

        public double IncurredTotal
        {
            get { return _model.IncurredTotal; }
        }

        /// <summary>
        /// The grand total is raised by every expense setter, in both the normal and incurred
        /// columns.
        /// </summary>
        public double AdditionalLivingExpenseLossTotal
        {
            get { return _model.AdditionalLivingExpenseLossTotal; }
        }

        #endregion
        #endregion

        /// <summary>
        /// Does nothing because the one-item merge list is fixed at construction and is not
        /// persisted here.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }

        /// <summary>
        /// Does nothing because the document list here holds no photograph items.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
        }

        public override void Refresh()
        {
           // Recomputing first means whatever base.Refresh reads sees current loss totals.
           _model.RefreshLossRecapValues();
           base.Refresh();
        }
    }    
}
