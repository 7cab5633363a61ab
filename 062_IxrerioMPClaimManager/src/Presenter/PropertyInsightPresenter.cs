/*
 * Shows a model's roof and wall measurements, opening counts and image list to a view. Each
 * measurement has a numeric property backed by the model and a text property that adds a metric or
 * imperial unit according to _isMetric. Each numeric setter writes the model and calls OnChange
 * with the text property's name. Window and door counts have no text form and are announced under
 * their own names. StopAnimation only raises the StopAnimationTimer event for a subscriber to act
 * on, and the cleanup, read-only and merge-list members are empty.
 */
using System;
using System.Collections.ObjectModel;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class PropertyInsightPresenter : ClaimManagerPresenter<PropertyInsightModel, ClaimManagerType>
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards; stays false when the model,
        /// its EstData or Info is null, so units then fall back to feet and square feet.
        /// </summary>
        private bool _isMetric;

        /// <summary>
        /// Raised by StopAnimation; the subscriber, not this presenter, owns the timer.
        /// </summary>
        public event Action StopAnimationTimer;

        public PropertyInsightPresenter(PropertyInsightModel model)
            : base(model)
        {
            // Guards every link of the chain, so a partially built model still constructs instead
            // of throwing.
            if (model != null && model.EstData != null && model.EstData.Info != null)
            {
                _isMetric = model.EstData.Info.IsMetric;
            }
        }

        /// <summary>
        /// Empty; calling it has no effect.
        /// </summary>
        public void CleanUpPresenter()
        {
        }

        /// <summary>
        /// Ignores the readOnly flag entirely.
        /// </summary>
        public override void SetReadOnly(bool readOnly)
        {
        }

        /// <summary>
        /// To stop the API animation the button needs to be clicked again.
        /// Performing this in the presenter will save the UI controlled animation variables.
        /// </summary>
        public void StopAnimation()
        {
            // The check for subscribers is needed because invoking an event with no handlers (a
            // null delegate) throws NullReferenceException.
            if (StopAnimationTimer != null)
            {
                StopAnimationTimer();
            }
        }

        public PhotoObject GetPhotoById(int id)
        {
            // Delegates to the model; the result for an unknown id is whatever the model returns.
            return _model.GetPhotoById(id);
        }

        #region Document Mergelist Functions

        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }

        #endregion

        #region Header Properties

        /// <summary>
        /// A list of images to populate the image selection control on the Property Analyzers view.
        /// </summary>
        public ObservableCollection<PhotoObject> ImageList { get { return _model.ImagesList; } }

        /// <summary>
        /// The claim manager type.
        /// </summary>
        public override ClaimManagerType Type { get { return ClaimManagerType.PropertyInsight; } }

        /// <summary>
        /// The RoofMeasurementDoc for this claim.
        /// </summary>
        public RoofMeasurementDoc RoofDoc { get { return _model.RoofDoc; } }

        /// <summary>
        /// The setter names only RoofAreaText in OnChange, not RoofArea, so a control bound to the
        /// raw number is not told of the change.
        /// </summary>
        public double RoofArea
        {
            get { return _model.RoofArea; }
            set
            {
                _model.RoofArea = value;
                OnChange("RoofAreaText"); // Let the view know something has changed.
            }
        }

        /// <summary>
        /// The string representation of the roof area.
        /// </summary>
        public string RoofAreaText
        {
            // Uses double.ToString() in the current culture with no rounding, e.g. 1234.5 gives
            // "1234.5 m2" when metric and "1234.5 sqft" otherwise.
            get { return RoofArea.ToString() + (_isMetric ? " m2" : " sqft"); }
        }

        public double AveSlope
        {
            get { return _model.AveSlope; }
            set
            {
                _model.AveSlope = value;
                OnChange("SlopeText");
            }
        }

        /// <summary>
        /// Slope carries no unit suffix, e.g. 6.5 becomes "6.5".
        /// </summary>
        public string SlopeText
        {
            get { return AveSlope.ToString(); }
        }

        public double Perimeter
        {
            get { return _model.Perimeter; }
            set
            {
                _model.Perimeter = value;
                OnChange("PerimeterText");
            }
        }

        public string PerimeterText
        {
            // Lengths use " m" or " ft", e.g. a perimeter of 80 in imperial gives "80 ft".
            get { return Perimeter.ToString() + (_isMetric ? " m" : " ft"); }
        }

        public double FlatRidge
        {
            get { return _model.FlatRidge; }
            set
            {
                _model.FlatRidge = value;
                OnChange("FlatRidgeText");
            }
        }

        public string FlatRidgeText
        {
            get { return FlatRidge.ToString() + (_isMetric ? " m" : " ft"); }
        }

        public double HipRidge
        {
            get { return _model.HipRidge; }
            set
            {
                _model.HipRidge = value;
                OnChange("HipRidgeText");
            }
        }

        public string HipRidgeText
        {
            get { return HipRidge.ToString() + (_isMetric ? " m" : " ft"); }
        }

        public double Valley
        {
            get { return _model.Valley; }
            set
            {
                _model.Valley = value;
                OnChange("ValleyText");
            }
        }

        public string ValleyText
        {
            get { return Valley.ToString() + (_isMetric ? " m" : " ft"); }
        }

        public double Flash
        {
            get { return _model.Flash; }
            set
            {
                _model.Flash = value;
                OnChange("FlashText");
            }
        }

        public string FlashText
        {
            get { return Flash.ToString() + (_isMetric ? " m" : " ft"); }
        }

        public double WallArea
        {
            get { return _model.WallArea; }
            set
            {
                _model.WallArea = value;
                OnChange("WallAreaText");
            }
        }

        public string WallAreaText
        {
            get { return WallArea.ToString() + (_isMetric ? " m2" : " sqft"); }
        }

        /// <summary>
        /// Counts have no text form, so the setter announces the property under its own name.
        /// </summary>
        public int Windows
        {
            get { return _model.Windows; }
            set
            {
                _model.Windows = value;
                OnChange("Windows");
            }
        }

        public int ExteriorDoors
        {
            get { return _model.ExteriorDoors; }
            set
            {
                _model.ExteriorDoors = value;
                OnChange("ExteriorDoors");
            }
        }

        public int GarageDoors
        {
            get { return _model.GarageDoors; }
            set
            {
                _model.GarageDoors = value;
                OnChange("GarageDoors");
            }
        }

        #endregion Header Properties
    }
}
