/*
 * Edits one roof of a vendor invoice: its descriptive fields, a list of depreciation items and,
 * through RoofFacesModel, its slope faces. The constructor copies the VIRoofDoc values into
 * private fields, so edits reach the document only when SaveData runs. Property changes are
 * reported to listeners by name through OnPropertyChanged. SaveData writes the fields back,
 * rebuilds the depreciation items from the presenters and then has the faces model save its
 * slopes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class RoofModel : IModel
    {
        /// <summary>
        /// The roof document this model edits, also exposed through RoofDoc.
        /// </summary>
        private readonly VIRoofDoc _roofDoc;
        private string _roofName;
        private string _shingleType;
        private string _pitch;
        private string _layers;
        /// <summary>
        /// The claim number comes from the constructor rather than the roof document, and SaveData
        /// does not write it back.
        /// </summary>
        private string _claimNumber;
        private double _waste;
        /// <summary>
        /// Each yes/no option is kept as a pair of flags that start as complements of the document
        /// value. Setting one flag does not change its partner, and only the "Is" flag of each pair
        /// is saved.
        /// </summary>
        private bool _isFelt;
        private bool _isNotFelt;
        private bool _isSpacedDecking;
        private bool _noSpacedDecking;
        private bool _isDripEdge;
        private bool _noDripEdge;
        private bool _isHeightAllowance;
        private bool _noHeightAllowance;
        private bool _isSelected;

        internal System.Windows.Input.ICommand AddItemCommand { get; set; }

        internal event Action<string> OnPropertyChanged;

        internal ObservableCollection<ItemDepreciationListPresenter> ItemDepreciationListPresenters { get; private set; }
        internal RoofFacesModel RoofFacesModel { get; private set; }

        public RoofModel(VIRoofDoc roofDoc, string claimNumber)
        {
            _roofDoc = roofDoc;
            // The collection must exist before InitItemDepreciationList, because AddItem appends
            // to it; the faces model is built last, from the document's RoofSlopes.
            ItemDepreciationListPresenters = new ObservableCollection<ItemDepreciationListPresenter>();

            InitCommand();
            InitItemDepreciationList();
            InitData(claimNumber);
            InitRoofFacesModel();
        }

        private void InitRoofFacesModel()
        {
            RoofFacesModel = new RoofFacesModel(_roofDoc.RoofSlopes);
        }

        private void InitData(string claimNumber)
        {
            _roofName = _roofDoc.RoofName;
            _shingleType = _roofDoc.ShingleType;
            _layers = _roofDoc.Layers;
            _pitch = _roofDoc.Pitch;
            _waste = _roofDoc.Waste;
            _claimNumber = claimNumber;

            // Example: a document with Felt true gives IsFelt true and IsNotFelt false.
            _isFelt = _roofDoc.Felt;
            _isNotFelt = !_roofDoc.Felt;

            _isDripEdge = _roofDoc.DripEdge;
            _noDripEdge = !_roofDoc.DripEdge;

            _isSpacedDecking = _roofDoc.SpacedDecking;
            _noSpacedDecking = !_roofDoc.SpacedDecking;

            _isHeightAllowance = _roofDoc.HeightAllowance;
            _noHeightAllowance = !_roofDoc.HeightAllowance;
        }

        private void InitCommand()
        {
            AddItemCommand = new RelayCommand(AddItem);
        }

        /// <summary>
        /// Each stored depreciation item becomes a presenter; a roof with no items gets one blank
        /// item, so the list always shows at least one row.
        /// </summary>
        private void InitItemDepreciationList()
        {
            VIDeprItemsDoc deprItemsDoc = _roofDoc.DeprItems;

            VIDeprItemDoc deprItem;
            if (deprItemsDoc.GetFirst(out deprItem))
            {
                do
                {
                    AddItem(deprItem);
                } while (deprItemsDoc.GetNext(ref deprItem));
            }
            else
            {
                AddItem();
            }
        }

        /// <summary>
        /// Gives callers the underlying document, which does not reflect edits until SaveData has
        /// run.
        /// </summary>
        internal VIRoofDoc RoofDoc
        {
            get { return _roofDoc; }
        }

        internal bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnChange("IsSelected");
            }
        }

        internal string RoofName
        {
            get { return _roofName; }
            set
            {
                _roofName = value;
                OnChange("RoofName");
            }
        }

        internal string ShingleType
        {
            get { return _shingleType; }
            set
            {
                _shingleType = value;
                OnChange("ShingleType");
            }
        }

        internal string Layers
        {
            get { return _layers; }
            set
            {
                _layers = value;
                OnChange("Layers");
            }
        }

        internal string Pitch
        {
            get { return _pitch; }
            set
            {
                _pitch = value;
                OnChange("Pitch");
            }
        }

        internal double Waste
        {
            get { return _waste; }
            set
            {
                _waste = value;
                OnChange("Waste");
            }
        }

        internal string ClaimNumber
        {
            get { return _claimNumber; }
            set
            {
                _claimNumber = value;
                OnChange("ClaimNumber");
            }
        }

        internal bool IsFelt
        {
            get { return _isFelt; }
            set
            {
                _isFelt = value;
                OnChange("IsFelt");
            }
        }

        internal bool IsNotFelt
        {
            get { return _isNotFelt; }
            set
            {
                _isNotFelt = value;
                OnChange("IsNotFelt");
            }
        }

        internal bool IsSpacedDecking
        {
            get { return _isSpacedDecking; }
            set
            {
                _isSpacedDecking = value;
                OnChange("IsSpacedDecking");
            }
        }

        internal bool NoSpacedDecking
        {
            get { return _noSpacedDecking; }
            set
            {
                _noSpacedDecking = value;
                OnChange("NoSpacedDecking");
            }
        }

        internal bool IsDripEdge
        {
            get { return _isDripEdge; }
            set
            {
                _isDripEdge = value;
                OnChange("IsDripEdge");
            }
        }

        internal bool NoDripEdge
        {
            get { return _noDripEdge; }
            set
            {
                _noDripEdge = value;
                OnChange("NoDripEdge");
            }
        }

        internal bool IsHeightAllowance
        {
            get { return _isHeightAllowance; }
            set
            {
                _isHeightAllowance = value;
                OnChange("IsHeightAllowance");
            }
        }

        internal bool NoHeightAllowance
        {
            get { return _noHeightAllowance; }
            set { _noHeightAllowance = value; }
        }

        private void AddItem()
        {
            AddItem(new VIDeprItemDoc());
        }

        /// <summary>
        /// Wires RemoveEvent so the presenter can ask this model to drop it, then refreshes which
        /// Remove commands are enabled.
        /// </summary>
        private void AddItem(VIDeprItemDoc deprItemDoc)
        {
            var itemDepreciationListModel = new ItemDepreciationListModel(deprItemDoc);
            var listPresenter = new ItemDepreciationListPresenter(itemDepreciationListModel);
            listPresenter.RemoveEvent += RemoveItem;
            ItemDepreciationListPresenters.Add(listPresenter);

            EnableDisableRemoveItem();
        }

        /// <summary>
        /// Unsubscribing means the removed presenter's event no longer refers back to this model.
        /// </summary>
        private void RemoveItem(ItemDepreciationListPresenter itemDepreciationListPresenter)
        {
            ItemDepreciationListPresenters.Remove(itemDepreciationListPresenter);
            itemDepreciationListPresenter.RemoveEvent -= RemoveItem;

            EnableDisableRemoveItem();
        }

        /// <summary>
        /// As with roof faces, Remove is enabled only while more than one item exists, so the last
        /// item cannot be removed.
        /// </summary>
        private void EnableDisableRemoveItem()
        {
            var enableRemove = ItemDepreciationListPresenters.Count > 1;
            // The cast throws InvalidCastException if a presenter's RemoveCommand is not a
            // RelayCommandBase.
            foreach (var listPresenter in ItemDepreciationListPresenters)
            {
                ((Core.Sys.RelayCommandBase)listPresenter.RemoveCommand).IsEnabled = enableRemove;
            }
        }

        /// <summary>
        /// An item has data when its Item text is non-empty or any of age, life expectancy,
        /// depreciation, adjustment-basis index or final depreciation is above zero. The basis
        /// index is what VIDeprItemDoc.GetDeprAdjBasisIndex returns for the selected adjustment.
        /// </summary>
        private static bool ItemDeprHasData(ItemDepreciationListPresenter listPresenter)
        {
            var item = listPresenter.Item;
            var age = listPresenter.Age;
            var lifeExp = listPresenter.LifeExpectancy;
            var depreciation = listPresenter.Depreciation;
            var adjustmentBasis = VIDeprItemDoc.GetDeprAdjBasisIndex(listPresenter.SelectedDeprAdjustment);
            var finalDepreciation = listPresenter.FinalDepreciation;

            return item.Length > 0 || age > 0 || lifeExp > 0 || depreciation > 0 || adjustmentBasis> 0 || finalDepreciation> 0;
        }

        private void SaveDeprItems()
        {
            VIDeprItemDoc deprItem;
            // The document's items are all removed first, by taking the first one until none
            // remain, so the saved list matches the presenters instead of growing on each save.
            VIDeprItemsDoc deprItemsDoc = _roofDoc.DeprItems;
            while (deprItemsDoc.GetFirst(out deprItem)) deprItemsDoc.Remove(deprItem);

            foreach (var itemPresenter in ItemDepreciationListPresenters)
            {
                // Items without data, such as the blank placeholder, are not saved.
                if (!ItemDeprHasData(itemPresenter)) continue;

                // Each new document gets the Item text, age, life expectancy, basis index and
                // final depreciation percentage from the presenter.
                var itemDeprDoc = new VIDeprItemDoc
                                      {
                                          Item = itemPresenter.Item,
                                          Age = itemPresenter.Age,
                                          LifeExp = itemPresenter.LifeExpectancy,
                                          BasisForDeprAdjustment = VIDeprItemDoc.GetDeprAdjBasisIndex(itemPresenter.SelectedDeprAdjustment),
                                          FinalDeprPct = itemPresenter.FinalDepreciation
                                      };
                _roofDoc.DeprItems.Add(null, itemDeprDoc);
            }
        }

        private void OnChange(string propertyName)
        {
            var handler = OnPropertyChanged;
            if (handler != null) handler(propertyName);
        }

        internal void SaveData()
        {
            // The scalar fields are written first, then the depreciation items are rebuilt, and
            // then the faces model saves its own slopes and total square footage.
            _roofDoc.RoofName = _roofName;
            _roofDoc.ShingleType = _shingleType;
            _roofDoc.Layers = _layers;
            _roofDoc.Pitch = _pitch;
            _roofDoc.Waste = _waste;
            // Only the positive flag of each pair goes back to the document; IsNotFelt,
            // NoDripEdge, NoSpacedDecking and NoHeightAllowance are not read here.
            _roofDoc.Felt = _isFelt;
            _roofDoc.DripEdge = _isDripEdge;
            _roofDoc.SpacedDecking = _isSpacedDecking;
            _roofDoc.HeightAllowance = _isHeightAllowance;

            SaveDeprItems();
            RoofFacesModel.SaveData();
        }
    }
}
