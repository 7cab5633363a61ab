/*
 * Holds the state of a dialog that creates a project from a claim number and a chosen project
 * type. The constructor uses isMultiple to decide whether a single claim number is entered. Only
 * in that case is the field shown, its input mask fetched and the projects dictionary kept;
 * otherwise Projects stays null. InitializeType then fills the type list from availability and
 * profile valuation checks on the state, and preselects the estimate type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.Busi;
using Core.MP.ViewModel;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class ClaimNumberModel : IModel
    {
        internal Core.Sys.ButtonControllers.ButtonController AddButton { get; set; }
        internal Core.Sys.ButtonControllers.ButtonController OkButton { get; set; }
        internal Core.Sys.ButtonControllers.ButtonController CancelButton { get; set; }

        internal ButtonListModel ButtonList { get; set; }
        internal string ClaimNumber { get; set; }
        internal bool ContinuousAdd { get; set; }
        internal bool IsClaimNumberVisible { get; set; }
        internal bool IsMultiple { get; private set; }
        internal string Mask { get; set; }
        internal Dictionary<string, string> Projects { get; private set; }
        internal string SelectedProjectType { get; set; }
        internal ObservableCollection<string> TypeList { get; private set; }

        internal IXm8State Xm8State { get; private set; }

        public ClaimNumberModel(IXm8State xm8State, Dictionary<string, string> projects, bool isMultiple)
        {
            ClaimNumber = string.Empty;
            Xm8State = xm8State;
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            IsMultiple = isMultiple;
            // In multiple mode IsClaimNumberVisible stays false and Mask and Projects stay null,
            // so consumers must expect null there.
            if (!IsMultiple)
            {
                IsClaimNumberVisible = true;
                Mask = ProjectUtils.GetProjCodeMask(false, true);
                Projects = projects;
            }
            InitializeType();
        }

        /// <summary>
        /// Builds TypeList in a fixed order: the estimate entry first, then flood if it is
        /// available, then one entry for each valuation kind the profile methods report. Xm8State
        /// must already be set, because it is read here.
        /// </summary>
        private void InitializeType()
        {
            TypeList = new ObservableCollection<string> { RS.GLOBAL_ESTIMATE };
            if (Xm8State.IsAvailable(AvailableEnum.Flood))
            {
                TypeList.Add(RS.GLOBAL_FEMA_FLOOD);
            }
            var profileMethods = Xm8State.CoreTables.ProfileMethods;
            if (profileMethods.HasResidentialValuations)
            {
                TypeList.Add(RS.XV_RESIDENTIAL);
            }            
            if (profileMethods.HasCommercialValuations)
            {
                TypeList.Add(RS.XV_COMMERCIAL);
            }         
            if (profileMethods.HasAgriculturalValuations)
            {
                TypeList.Add(RS.XV_AGRICULTURAL);
            }
            if (profileMethods.HasCondoBWIValuations)
            {
                TypeList.Add(RS.XV_CONDOBAREWALL);
            }
            if (profileMethods.HasCondoABValuations)
            {
                TypeList.Add(RS.XV_CONDOASBUILT);
            }
            if (profileMethods.HasManHomeValuations)
            {
                TypeList.Add(RS.XV_MANUFACTUREDHOME);
            }
            // The estimate entry is always the first item added, so this preselection always
            // matches an entry in TypeList.
            SelectedProjectType = RS.GLOBAL_ESTIMATE;
        }
    }
}
