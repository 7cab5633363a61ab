/*
 * Backs a modal dialog that edits the roofs of a VIRoofsDoc on a separate working copy and writes
 * that copy back only when OK is pressed. The constructor wires the add and remove commands, fills
 * the working copy and builds one RoofPresenter per roof, then creates the OK and Cancel buttons.
 * Adding and removing roofs change the working copy and RoofPresenters together, and the remove
 * command is enabled only while more than one roof exists. OK has each presenter save, assigns the
 * working copy onto the original document and raises CloseEvent, while Cancel only raises
 * CloseEvent.
 */
using System.Linq;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Ixrerio.Data.ProjDoc;
    using Core.MP.Model;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    /// <summary>
    /// this will be a modal dialog model, that is, we'll use it only once.
    /// and it will be destroyed after it's created
    /// </summary>
    public class DamageEvalAndDeprModel : IModel
    {
        public DamageEvalAndDeprModel(VIRoofsDoc roofsDoc, string claimNumber)
        {
            _roofsDoc = roofsDoc;
            _claimNumber = claimNumber;
            // InitCommand must run before InitRoof, because AddNewRoof calls
            // EnableDisableRemoveRoofCommand, which casts RemoveRoofCommand and would fail on a
            // null command.
            InitCommand();
            InitRoof();
            InitButtons();
            // Closing by any path other than OK leaves the result as Cancel.
            DialogResult = Result.Cancel;
        }

        #region Event handlers
        /// <summary>
        /// this event will be called when the dialog is closed
        /// </summary>
        internal event VoidDelegate CloseEvent;
        #endregion

        #region Private members
        private ButtonController _cancelButton;
        private ButtonController _okButton;
        private VIRoofsDoc _roofsDoc;
        /// <summary>
        /// All edits in the dialog go to this copy, and the document passed in is touched only by
        /// SaveData.
        /// </summary>
        private VIRoofsDoc _workingCopyRoofsDoc;
        internal ObservableCollection<RoofPresenter> RoofPresenters;
        private readonly string _claimNumber;
        #endregion

        #region Internal/Public objects
        internal ButtonListModel ButtonList;
        internal ICommand AddAditionalRoofCommand { get; set; }
        internal ICommand RemoveRoofCommand { get; set; }
        internal Result DialogResult { get; private set; }
        #endregion

        #region Private methods

        /// <summary>
        /// this will copy every roof from the final copy into the working copy
        /// </summary>
        private void InitRoof()
        {
            // The working copy is a separate VIRoofsDoc filled from the original through Assign.
            _workingCopyRoofsDoc = new VIRoofsDoc();
            _workingCopyRoofsDoc.Assign(_roofsDoc);
            RoofPresenters = new ObservableCollection<RoofPresenter>();
            // An empty document gets one new blank roof, so RoofPresenters has an item at index 0
            // for the selection below.
            if (_workingCopyRoofsDoc.Count == 0)
                AddRoof();
            else
            {
                VIRoofDoc roofDoc;
                // GetFirst and GetNext walk the roofs in document order, giving one presenter per
                // roof.
                if (_workingCopyRoofsDoc.GetFirst(out roofDoc))
                    do { AddNewRoof(roofDoc); } while (_workingCopyRoofsDoc.GetNext(ref roofDoc));
            }
            // select the first roof
            RoofPresenters[0].IsSelected = true;
            // update the opened date
            _workingCopyRoofsDoc.LastViewedDate = new XWDateTime(true);
        }

        private void InitCommand()
        {
            AddAditionalRoofCommand = new RelayCommand(AddRoof);
            RemoveRoofCommand = new RelayCommand(RemoveRoof);
        }

        private void InitButtons()
        {
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            ButtonList.ButtonList.Add(_okButton = new ButtonController(true, RS.OK, OnOK)
            {
                IsDefault = true
            });
            ButtonList.ButtonList.Add(_cancelButton = new ButtonController(true, RS.CANCEL, OnCancel)
            {
                IsCancel = true
            });
        }

        /// <summary>
        /// With a single roof left the remove command is disabled, so the command cannot take away
        /// the last roof.
        /// </summary>
        private void EnableDisableRemoveRoofCommand()
        {
            ((RelayCommandBase)RemoveRoofCommand).IsEnabled = RoofPresenters.Count > 1;
        }

        /// <summary>
        /// Removes the selected roof from both the working copy and the list, then selects the roof
        /// that moved into its place, or else the new last roof. With three roofs, removing index 1
        /// leaves two and selects the new index 1, and removing index 2 leaves two and selects
        /// index 1.
        /// </summary>
        private void RemoveRoof()
        {
            var roofPresenter = GetSelectedRoof();
            var positionToSelect = RoofPresenters.IndexOf(roofPresenter);
            _workingCopyRoofsDoc.Remove(roofPresenter.RoofDoc);
            RoofPresenters.Remove(roofPresenter);
            if (RoofPresenters.Count > positionToSelect)
                RoofPresenters[positionToSelect].IsSelected = true;
            else if (RoofPresenters.Count == positionToSelect)
                RoofPresenters[positionToSelect - 1].IsSelected = true;
            EnableDisableRemoveRoofCommand();
        }

        /// <summary>
        /// Returns the first presenter whose IsSelected is true, or null when none is.
        /// </summary>
        private RoofPresenter GetSelectedRoof()
        {
            return (from roofPrese in RoofPresenters
                    where roofPrese.IsSelected
                    select roofPrese).FirstOrDefault();
        }
        
        /// <summary>
        /// adds a new empty roof to the working copy
        /// </summary>
        private void AddRoof()
        {
            var roofDoc = new VIRoofDoc();

            _workingCopyRoofsDoc.Add(null, roofDoc);
            AddNewRoof(roofDoc);
        }

        /// <summary>
        /// this method will add the model
        /// </summary>
        private void AddNewRoof(VIRoofDoc roofDoc)
        {
            // we must assign the name first
            if (roofDoc.RoofName.Length == 0)
                roofDoc.RoofName = RS.ROOF_NAME_0(_workingCopyRoofsDoc.GetChildPos(roofDoc) + 1);
            // then we initialize the model
            var roofModel = new RoofModel(roofDoc, _claimNumber);
            // New presenters start selected. Unnamed roofs were named from their 1-based position
            // just above, so a roof at child position 2 gets the name built from 3.
            var roofPresenter = new RoofPresenter(roofModel) { IsSelected = true };
            RoofPresenters.Add(roofPresenter);
            EnableDisableRemoveRoofCommand();
        }
        #endregion

        #region save/exit
        /// <summary>
        /// Presenters save before Assign so that whatever they store into their roof documents is
        /// included in what is assigned back to the original.
        /// </summary>
        private void SaveData()
        {
            //we only save the data back when we click on ok
            foreach (var roofPresenter in RoofPresenters)
            {
                roofPresenter.SaveData();
            }
            _roofsDoc.Assign(_workingCopyRoofsDoc);
            Close(Result.OK);
        }

        /// <summary>
        /// DialogResult is set before CloseEvent fires so that handlers read the final result.
        /// </summary>
        private void Close(Result result)
        {
            DialogResult = result;
            if (CloseEvent != null)
                CloseEvent();
        }

        private void OnCancel()
        {
            Close(Result.Cancel);
        }

        private void OnOK()
        {
            SaveData();
            Close(Result.OK);
        }
        #endregion
    }
}
