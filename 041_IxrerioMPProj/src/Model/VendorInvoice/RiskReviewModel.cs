/*
 * Backs a dialog for reviewing property risks grouped by category. RiskReviewModel wraps each
 * category of a PropertyRiskCategoriesDoc in a RiskCategory, which wraps each of its risks in a
 * Risk that raises PropertyChanged, and a category's optional other entry becomes one more Risk
 * flagged IsOtherRisk. The document is left alone until OK, when SaveData empties it and rebuilds
 * every category from the current RiskCategory objects before CloseEvent fires; Cancel only fires
 * CloseEvent. RiskReviewComments is held on the model only and is not written by SaveData.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class RiskReviewModel : IModel
    {

        #region Event handlers
        /// <summary>
        /// this event will be called when one of the property values have been changed
        /// </summary>
        internal event Action<string> OnPropertyChange;

        /// <summary>
        /// this event will be called when the user closes this dialog
        /// </summary>
        internal event VoidDelegate CloseEvent;
        #endregion

        #region private variables
        /// <summary>
        /// The caller's document, whose categories OK replaces in place.
        /// </summary>
        private readonly PropertyRiskCategoriesDoc _riskReviewDoc;
        private string _riskReviewComments;
        private ButtonController _cancelButton;
        private ButtonController _okButton;
        #endregion
        #region Internal/public objects
        internal ButtonListModel ButtonList;

        internal ObservableCollection<RiskCategory> RiskCategories;
        internal Result DialogResult { get; private set; }
        internal string RiskReviewComments
        {
            get { return _riskReviewComments; }
            set
            {
                _riskReviewComments = value;
                OnChange("RiskReviewComments");
            }
        }
        #endregion

        #region Constructors
        public RiskReviewModel(PropertyRiskCategoriesDoc riskReviewDoc, string riskReviewComments)
        {
            // Stays Cancel unless OK is pressed.
            DialogResult = Result.Cancel;
            _riskReviewDoc = riskReviewDoc;
            // Assigned to the field rather than the property, so no change notification is raised.
            _riskReviewComments = riskReviewComments;
            InitCategories();
            InitButtons();
        }
        #endregion
        #region Private methods

        void InitButtons()
        {
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            _okButton = new ButtonController(true, RS.OK, OnOk);
            _cancelButton = new ButtonController(true, RS.CANCEL, OnCancel);
            ButtonList.ButtonList.Add(_okButton);
            ButtonList.ButtonList.Add(_cancelButton);
        }

        /// <summary>
        /// Builds one RiskCategory per category document, in document order.
        /// </summary>
        private void InitCategories()
        {
            RiskCategories = new ObservableCollection<RiskCategory>();
            PropertyRiskCategoryDoc catDoc;
            if (_riskReviewDoc.GetFirst(out catDoc))
                do
                {
                    var category = new RiskCategory(catDoc);
                    RiskCategories.Add(category);
                } while (_riskReviewDoc.GetNext(ref catDoc));

        }

        private void OnChange(string propName)
        {
            if (OnPropertyChange != null)
                OnPropertyChange(propName);
        }

        /// <summary>
        /// Replaces the document's content instead of merging: every existing category is removed,
        /// then one new category document per RiskCategory is added in list order.
        /// </summary>
        private void SaveData()
        {
            // first we will remove what's here
            PropertyRiskCategoryDoc propRiskCatdoc;
            // GetFirst keeps succeeding until the last category is removed, which ends the loop.
            while(_riskReviewDoc.GetFirst(out propRiskCatdoc))
            {
                _riskReviewDoc.Remove(propRiskCatdoc);
            }

            foreach (var category in RiskCategories)
            {
                _riskReviewDoc.Add(category.SaveToCategory());
            }
        }

        /// <summary>
        /// DialogResult is set before CloseEvent fires so that handlers see the final result.
        /// </summary>
        private void Close(Result result)
        {
            DialogResult = result;
            if (CloseEvent != null)
                CloseEvent();
        }
        #endregion

        
        #region  save/exit

        private void OnOk()
        {
            SaveData();
            Close(Result.OK);
        }
        
        private void OnCancel()
        {
            Close(Result.Cancel);
        }
        #endregion
    }

    /// <summary>
    /// View-side wrapper for one risk category, which reads its name from the category document and
    /// keeps its risks as Risk objects until SaveToCategory turns them back into a new document.
    /// </summary>
    public class RiskCategory
    {
        private readonly PropertyRiskCategoryDoc _catDoc;
        public ObservableCollection<Risk> Risks
        {
            get;
            private set;
        }

        public string DisplayCategoryName
        {
            get
            {
                // The display text comes from ProjectDoc.GetDisplayRiskCatAndItem applied to the
                // stored name.
                return ProjectDoc.GetDisplayRiskCatAndItem(CategoryName);
            }
        }

        public string CategoryName
        {
            get { return _catDoc.Name; }
        }
        /// <summary>
        /// Set to true by InitRisks when any stored risk is present, and it raises no change
        /// notification.
        /// </summary>
        public bool IsExpanded { get; set; }

        public RiskCategory(PropertyRiskCategoryDoc catDoc)
        {
            _catDoc = catDoc;
            InitRisks();
        }

        private void InitRisks()
        {
            Risks = new ObservableCollection<Risk>();
            PropertyRiskDoc riskDoc;
            if (_catDoc.GetFirst(out riskDoc))
                do
                {
                    var risk = new Risk(riskDoc.Name, riskDoc.IsPresent);
                    // OR-accumulates over the risks, so one present risk is enough to expand the
                    // category.
                    IsExpanded |= riskDoc.IsPresent;
                    Risks.Add(risk);
                } while (_catDoc.GetNext(ref riskDoc));
            // The other entry, when shown, is added last and uses the three-argument constructor,
            // so its display name is the stored text unchanged.
            if (_catDoc.ShowOther)
            {
                var otherRisk = new Risk(_catDoc.OtherText, _catDoc.OtherChecked, true);
                Risks.Add(otherRisk);
            }
        }

        /// <summary>
        /// Builds a new category document with the same name from the current Risk objects rather
        /// than editing the one it was loaded from. Ordinary risks become child PropertyRiskDoc
        /// items in list order, while a risk flagged IsOtherRisk sets ShowOther, OtherText and
        /// OtherChecked instead.
        /// </summary>
        internal PropertyRiskCategoryDoc SaveToCategory()
        {
            var returned = new PropertyRiskCategoryDoc { Name = CategoryName };
            foreach (var risk in Risks)
            {
                if (risk.IsOtherRisk)
                {
                    returned.ShowOther = true;
                    returned.OtherText = risk.RiskName;
                    returned.OtherChecked = risk.IsRiskPresent;
                }
                else
                    returned.Add(new PropertyRiskDoc
                    {
                        Name = risk.RiskName,
                        IsPresent = risk.IsRiskPresent,
                    });
            }
            return returned;
        }
    }

    /// <summary>
    /// One checkable risk, whose IsRiskPresent, IsOtherRisk and RiskDisplayName notify bindings
    /// through INotifyPropertyChanged.
    /// </summary>
    public class Risk : System.ComponentModel.INotifyPropertyChanged
    {
        #region Event handlers
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Private members
        private bool _isRiskPresent;
        private bool _isOtherRisk;
        private string _riskName;
        private string _riskDisplayName;
        #endregion

        #region Constructors
        public Risk(string riskName, bool isRiskPresent)
        {
            _riskName = riskName;
            // Ordinary risks show a display name that ProjectDoc derives from the stored name.
            _riskDisplayName = ProjectDoc.GetDisplayRiskCatAndItem(riskName);
            _isRiskPresent = isRiskPresent;
        }

        public Risk(string riskName, bool isRiskPresent, bool isOtherRisk)
        {
            // Other risks show their stored text as is.
            _riskDisplayName = _riskName = riskName;
            _isRiskPresent = isRiskPresent;
            _isOtherRisk = isOtherRisk;
        }
        #endregion


        #region Public properties
        public bool IsOtherRisk
        {
            get { return _isOtherRisk; }
            set
            {
                _isOtherRisk = value;
                OnChange("IsOtherRisk");
            }
        }

        public bool IsRiskPresent
        {
            get
            {
                return _isRiskPresent;
            }
            set
            {
                _isRiskPresent = value;
                OnChange("IsRiskPresent");
            }
        }

        /// <summary>
        /// RiskName raises no change notification, and setting it leaves RiskDisplayName unchanged.
        /// SaveToCategory writes RiskName, not the display name.
        /// </summary>
        public string RiskName
        {
            get
            {
                return _riskName;
            }
            set
            {
                _riskName = value;
            }
        }

        public string RiskDisplayName
        {
            get { return _riskDisplayName;}
            set
            {
                _riskDisplayName = value;
                OnChange("RiskDisplayName");
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Raises PropertyChanged with this risk as sender, only when a handler is attached.
        /// </summary>
        private void OnChange(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
        #endregion
    }
}
