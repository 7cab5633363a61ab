/*
 * Edits the measurements of one roof slope. The values are copied from a VIRoofSlopeDoc into
 * fields at construction and are not written back to it here. Each setter reports its property
 * name through OnPropertyChanged. Changing hail hits, foot fall, replacement threshold or square
 * feet per slope also recomputes TotalCount and raises ValueChanged so that an owner can react.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class RoofFaceModel : IModel
    {

        #region Event handlers
        internal event VoidDelegate ValueChanged;
        internal event Action<string> OnPropertyChanged;
        #endregion
        #region Private members
        /// <summary>
        /// Area of the whole roof, passed in by the caller and used only to derive
        /// PercentOfTotalRoof at construction.
        /// </summary>
        private readonly double _totalSquareFootage;
        private string _slope;
        private double _hailHits;
        private double _footFall;
        private double _totalCount;
        private double _replacementThreshold;
        private double _sFPerSlope;
        private double _percentOfTotalRoof;
        #endregion
        #region Internal/public objects
        internal VIRoofSlopeDoc RoofItem { get; set; }
        #endregion
        #region Constructors
        public RoofFaceModel(VIRoofSlopeDoc roofItem, double totalSquareFootage)
        {
            _totalSquareFootage = totalSquareFootage;
            RoofItem = roofItem;
            InitData();
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Writes the fields directly, so loading raises neither OnPropertyChanged nor
        /// ValueChanged.
        /// </summary>
        private void InitData()
        {
            _slope = RoofItem.SlopeFacing;
            _hailHits = RoofItem.HailHits;
            _footFall = RoofItem.FootFall;
            _totalCount = RoofItem.TotalCount;
            _replacementThreshold = RoofItem.ReplacementThreshold;
            _sFPerSlope = RoofItem.SFPerSlope;
            // Computed once by the slope document from the roof total, and later SFPerSlope
            // changes do not update it.
            _percentOfTotalRoof = RoofItem.GetPercentTotalRoof(_totalSquareFootage);
        }
        #endregion
        #region Public properties
        internal string Slope
        {
            get { return _slope; }
            set
            {
                _slope = value;
                OnChange("Slope");
            }
        }
        internal double HailHits
        {
            get { return _hailHits; }
            set
            {
                _hailHits = value;
                OnChange("HailHits");
                OnValueChanged();
            }
        }
        internal double FootFall
        {
            get { return _footFall; }
            set
            {
                _footFall = value;
                OnChange("FootFall");
                OnValueChanged();
            }
        }
        /// <summary>
        /// Setting TotalCount does not call OnValueChanged, so the recomputation there does not
        /// loop back into itself.
        /// </summary>
        internal double TotalCount
        {
            get { return _totalCount; }
            set
            {
                _totalCount = value;
                OnChange("TotalCount");
            }
        }
        internal double ReplacementThreshold
        {
            get { return _replacementThreshold; }
            set
            {
                _replacementThreshold = value;
                OnChange("ReplacementThreshold");
                OnValueChanged();
            }
        }
        internal double SFPerSlope
        {
            get { return _sFPerSlope; }
            set
            {
                _sFPerSlope = value;
                OnChange("SFPerSlope");
                OnValueChanged();
            }
        }
        /// <summary>
        /// Changes only through this setter after construction, since no other input recomputes it.
        /// </summary>
        internal double PercentOfTotalRoof
        {
            get { return _percentOfTotalRoof; }
            set
            {
                _percentOfTotalRoof = value;
                OnChange("PercentOfTotalRoof");
            }
        }

        #endregion
        #region Private methods
        /// <summary>
        /// TotalCount is hail hits plus foot fall, so 3 hits and 2 foot falls give 5.
        /// ReplacementThreshold and SFPerSlope changes run this too, recomputing the same sum
        /// before ValueChanged fires.
        /// </summary>
        private void OnValueChanged()
        {
            TotalCount = _hailHits + _footFall;
            if (ValueChanged != null)
                ValueChanged();
        }
        #endregion

        #region Utils methods
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnChange(string propertyName)
        {
            if (OnPropertyChanged != null)
                OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
