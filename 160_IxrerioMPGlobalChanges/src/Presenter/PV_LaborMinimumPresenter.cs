/*
 * Mirrors the coverages presenter for labor minimums. Every member casts _model to
 * PV_LaborMinimumModel; the heading and the old text and value are read-only, while the new text
 * and the selection are writable.
 */
using System.Collections.ObjectModel;
using Ixrerio.Data;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter {
    public class PV_LaborMinimumPresenter : PVBasePresenter {
        public PV_LaborMinimumPresenter(PV_LaborMinimumModel model) : base(model) {
        }

        public string LaborMinimumHeading {
            get {
                return ((PV_LaborMinimumModel)(_model)).LaborMinimumHeading;
            }
        }

        public string OldLaborMinimumText {
            get {
                return ((PV_LaborMinimumModel)(_model)).OldLaborMinimumText;
            }
        }

        public string OldLaborMinimumValue {
            get {
                return ((PV_LaborMinimumModel)(_model)).OldLaborMinimumValue;
            }
        }

        public string NewLaborMinimumText {
            get {
                return ((PV_LaborMinimumModel)(_model)).NewLaborMinimumText;
            }
            set {
                ((PV_LaborMinimumModel)(_model)).NewLaborMinimumText = value;
            }
        }

        /// <summary>
        /// The selection can be set by row or by index. Each setter writes only its own model
        /// property, so no syncing between the two happens here.
        /// </summary>
        public LaborMinimumOptionRow SelectedLaborMinimum {
            get {
                return ((PV_LaborMinimumModel)(_model)).SelectedLaborMinimum;
            }
            set {
                ((PV_LaborMinimumModel)(_model)).SelectedLaborMinimum = value;
            }
        }

        public int SelectedLaborMinimumIndex {
            get {
                return ((PV_LaborMinimumModel)(_model)).SelectedLaborMinimumIndex;
            }
            set {
                ((PV_LaborMinimumModel)(_model)).SelectedLaborMinimumIndex = value;
            }
        }

        /// <summary>
        /// Unlike the coverages list, this is an ObservableCollection, so a bound view follows
        /// items added to or removed from the model's collection.
        /// </summary>
        public ObservableCollection<LaborMinimumOptionRow> LaborMinimumList {
            get {
                return ((PV_LaborMinimumModel)(_model)).LaborMinimumList;
            }
        }

    }
}
