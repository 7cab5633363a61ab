/*
 * Binds a deck footings model to a settings page. Properties forward to the model, most setters
 * raise a notification under the presenter's name, and the post type drop-down stores the chosen
 * item's PersistName. The two flags for footing counting and post auto-placement are kept opposite
 * to each other. Spinner units are chosen once from the model's metric setting.
 */
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Presenter
{
    public class DeckFootingsPresenter : PreferencePagePresenter<DeckFootingsModel>
    {
        #region Construction

        public DeckFootingsPresenter(DeckFootingsModel model)
            : base(model)
        {
            // Same unit choice as the deck floor framing presenter, made once at construction.
            InitializeUnits();
        }

        #endregion

        #region Private Methods
        private void InitializeUnits()
        {
            if (_model.UseMetric)
            {
                SpinnerUnit = SketchDimensionUnit.Centimeters;
                SpinnerIncrement = 50d;
            }
            else
            {
                SpinnerUnit = SketchDimensionUnit.Inch;
                SpinnerIncrement = 127d;
            }
        }
        #endregion

        #region Public Properties
        public SketchDimensionUnit SpinnerUnit { get; private set; }
        public double SpinnerIncrement { get; private set; }
        #endregion


        public bool ReadOnly => _model.ReadOnly;

        public bool IsFramed
        {
            get { return _model.IsFramed; }
            set
            {
                _model.IsFramed = value;
                OnChange("IsFramed");
            }
        }

        public int FootingType
        {
            get { return _model.FootingType; }
            set
            {
                _model.FootingType = value;
                OnChange("FootingType");
            }
        }

        public double FootingDiameter
        {
            get { return _model.FootingDiameter; }
            set
            {
                _model.FootingDiameter = value;
                OnChange("FootingDiameter");
            }
        }

        public double FootingDepth
        {
            get { return _model.FootingDepth; }
            set
            {
                _model.FootingDepth = value;
                OnChange("FootingDepth");
            }
        }

        public string PostType
        {
            get { return _model.PostType; }
            // No notification here, and SelectedPostType does not move; the index setter is what
            // keeps both in step.
            set { _model.PostType = value; }
        }

        public double DeckPostSpacing
        {
            get { return _model.DeckPostSpacing; }
            set
            {
                _model.DeckPostSpacing = value;
                OnChange("DeckPostSpacing");
            }
        }

        public double PostDepth
        {
            get { return _model.PostDepth; }
            set
            {
                _model.PostDepth = value;
                OnChange("PostDepth");
            }
        }

        public int NumberOfPosts
        {
            get { return _model.NumberOfPosts; }
            set
            {
                _model.NumberOfPosts = value;
                OnChange("NumberOfPosts");
            }
        }

        public int NumberOfFootings
        {
            get { return _model.NumberOfFootings; }
            set
            {
                _model.NumberOfFootings = value;
                OnChange("NumberOfFootings");
            }
        }

        public FootingConstructionID DeckFootingConstruction
        {
            get { return _model.DeckFootingConstruction; }
            set { _model.DeckFootingConstruction = value; }
        }

        public bool UseFootingCountingMethod
        {
            get { return _model.UseFootingCountingMethod; }
            set
            {
                _model.UseFootingCountingMethod = value;
                // Writing the negation keeps exactly one of the two methods switched on. Both
                // names are notified because the other property's value changed too.
                _model.UseDeckPostAutoPlacement = !value;
                OnChange("UseFootingCountingMethod");
                OnChange("UseDeckPostAutoPlacement");
            }
        }

        public bool UseDeckPostAutoPlacement
        {
            get { return _model.UseDeckPostAutoPlacement; }
            set
            {
                _model.UseDeckPostAutoPlacement = value;
                // Mirror of UseFootingCountingMethod. Through either setter, the pair ends up as
                // one true and one false.
                _model.UseFootingCountingMethod = !value;
                OnChange("UseDeckPostAutoPlacement");
                OnChange("UseFootingCountingMethod");
            }
        }

        public ObservableCollection<string> FootingTypeList => _model.FootingTypeList;

        public ObservableCollection<SKDDItem> PostTypeList => _model.PostTypeList;

        public int SelectedPostType
        {
            get { return _model.SelectedPostType; }
            set
            {
                _model.SelectedPostType = value;
                // The index must lie within PostTypeList; otherwise the indexer throws
                // ArgumentOutOfRangeException after the model's SelectedPostType has already been
                // set.
                _model.PostType = PostTypeList[value].PersistName;
                OnChange("SelectedPostType");
                OnChange("PostType");
            }
        }

        /// <summary>
        /// Loads the lists.
        /// </summary>
        public void LoadComboLists()
        {
            _model.LoadComboLists();
            // Sends a blanket notification with an empty name once the model has reloaded its
            // lists, including FootingTypeList and PostTypeList.
            OnChange(string.Empty);
        }
    }
}
