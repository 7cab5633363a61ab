/*
 * Holds the editable list of roof slope faces for one vendor-invoice roof and keeps each face's
 * share of the total roof area up to date. The constructor turns every slope document into a
 * RoofFaceModel wrapped in a RoofFacePresenter, or adds one blank face when there are none. It
 * then sets the total square footage, which runs the first percentage pass. Later, a face's
 * ValueChanged, a face removal or a new total reruns CalculatePercentagesAndTotals, which writes
 * each face's PercentOfTotalRoof and the summed Total. SaveData replaces the slope documents with
 * the faces that hold data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class RoofFacesModel : IModel
    {
        /// <summary>
        /// The slope collection being edited: faces are read from it at construction and it is
        /// rewritten by SaveData.
        /// </summary>
        readonly VIRoofSlopesDoc _roofItems;
        double _totalSquareFootage;
        double _total;

        internal System.Windows.Input.ICommand AddSlopeFaceCommand { get; set; }

        internal event Action<string> OnPropertyChanged;

        internal ObservableCollection<RoofFacePresenter> RoofFacePresenters { get; private set; }

        public RoofFacesModel(VIRoofSlopesDoc roofItems)
        {
            _roofItems = roofItems;

            InitCommand();
            InitRoofFaces();

            // This must come after InitRoofFaces, because the setter runs
            // CalculatePercentagesAndTotals, which iterates RoofFacePresenters, and that
            // collection is still null before InitRoofFaces runs.
            TotalSquareFootage = roofItems.TotalSquareFootage;
        }

        private void InitRoofFaces()
        {
            RoofFacePresenters = new ObservableCollection<RoofFacePresenter>();

            VIRoofSlopeDoc roofItem;
            // GetFirst and GetNext walk the document's slopes in order; with none, a single blank
            // face is added so the list never starts empty.
            if (_roofItems.GetFirst(out roofItem))
            {
                do
                {
                    AddSlopeFace(roofItem);
                } while (_roofItems.GetNext(ref roofItem));
            }
            else
            {
                AddSlopeFace();
            }
        }

        private void InitCommand()
        {
            AddSlopeFaceCommand = new RelayCommand(AddSlopeFace);
        }

        internal double TotalSquareFootage
        {
            get { return _totalSquareFootage; }
            // Every assignment, even of an unchanged value, notifies listeners and recomputes all
            // face percentages.
            set
            {
                _totalSquareFootage = value;
                OnChange("TotalSquareFootage");
                CalculatePercentagesAndTotals();
            }
        }

        internal double Total
        {
            get { return _total; }
            set
            {
                _total = value;
                OnChange("Total");
            }
        }

        /// <summary>
        /// A face counts toward the roof only when its hail hits plus footfall reach its
        /// replacement threshold and the total square footage is positive; otherwise its percentage
        /// is 0. Example: 450 square feet on an 1800 total gives 25, while 2000 on 1800 would give
        /// about 111 and is capped at 100. The sum of the face percentages becomes Total and is not
        /// itself capped.
        /// </summary>
        private void CalculatePercentagesAndTotals()
        {
            double totalPct = 0.0;
            double pct;
            double hai;
            double ff;
            double replThresh;

            foreach (var roofFacePresenter in RoofFacePresenters)
            {
                pct = 0.0;
                hai = roofFacePresenter.HailHits;
                ff = roofFacePresenter.FootFall;
                replThresh = roofFacePresenter.ReplacementThreshold;
                // The positive-total check also keeps the division below from dividing by zero.
                if (hai + ff >= replThresh && _totalSquareFootage > 0.0)
                {
                    pct = 100.0 * roofFacePresenter.SFPerSlope / _totalSquareFootage;
                    if (pct > 100) pct = 100;
                }
                
                roofFacePresenter.PercentOfTotalRoof = pct;
                totalPct += pct;
            }

            Total = totalPct;
        }

        private void AddSlopeFace()
        {
            AddSlopeFace(new VIRoofSlopeDoc());
        }

        private void AddSlopeFace(VIRoofSlopeDoc roofItem)
        {
            // The face gets the document's stored total square footage as it is when the face is
            // created, not later edits to TotalSquareFootage. Subscribing to ValueChanged makes
            // any edit to this face recompute every percentage.
            var roofFaceModel = new RoofFaceModel(roofItem, _roofItems.TotalSquareFootage);
            roofFaceModel.ValueChanged += CalculatePercentagesAndTotals;

            var roofFacePresenter = new RoofFacePresenter(roofFaceModel);
            roofFacePresenter.RemoveEvent += RemoveRoofFace;
            RoofFacePresenters.Add(roofFacePresenter);

            // Refreshed after each add, so adding a second face re-enables Remove on the first.
            EnableDisableRemoveRoofFaceLink();
        }

        /// <summary>
        /// The totals are recomputed after removal so the dropped face no longer counts toward
        /// Total.
        /// </summary>
        private void RemoveRoofFace(RoofFacePresenter facePresenter)
        {
            facePresenter.RemoveEvent -= RemoveRoofFace;
            RoofFacePresenters.Remove(facePresenter);
            EnableDisableRemoveRoofFaceLink();
            CalculatePercentagesAndTotals();
        }

        /// <summary>
        /// Remove is enabled only while more than one face exists, so the user cannot remove the
        /// last face; with a single face, its Remove command is disabled.
        /// </summary>
        private void EnableDisableRemoveRoofFaceLink()
        {
            var enableRemove = RoofFacePresenters.Count > 1;
            // The cast throws InvalidCastException if a presenter's RemoveCommand is not a
            // RelayCommandBase.
            foreach (var roofFacePresenter in RoofFacePresenters)
            {
                ((Core.Sys.RelayCommandBase)roofFacePresenter.RemoveCommand).IsEnabled = enableRemove;
            }
        }

        private void OnChange(string propertyName)
        {
            var handler = OnPropertyChanged;
            if (handler != null) handler(propertyName);
        }

        /// <summary>
        /// A face has data if its slope text is not blank after trimming or any of its numeric
        /// fields is above zero; faces that fail this test are dropped on save.
        /// </summary>
        private static bool RoofFaceHasData(RoofFacePresenter roofFacePresenter)
        {
            var slope = roofFacePresenter.Slope;
            var hailHits = roofFacePresenter.HailHits;
            var foot = roofFacePresenter.FootFall;
            var repl = roofFacePresenter.ReplacementThreshold;
            var sfPerSlope = roofFacePresenter.SFPerSlope;

            return slope.Trim().Length > 0 || hailHits > 0 || foot > 0 || repl > 0 || sfPerSlope > 0;
        }

        internal void SaveData()
        {
            // The checked conversion drops the fraction (1800.7 becomes 1800) and throws
            // OverflowException if the total lies outside the int range.
            _roofItems.TotalSquareFootage = checked((int) _totalSquareFootage);
            // All existing slope documents are removed first, by repeatedly taking the first one,
            // so the saved list mirrors the current faces instead of growing on each save.
            VIRoofSlopeDoc roofItem;
            while (_roofItems.GetFirst(out roofItem)) _roofItems.Remove(roofItem);

            foreach (var roofFacePresenter in RoofFacePresenters)
            {
                // Blank faces, such as the placeholder added for an empty document, are not
                // written.
                if (!RoofFaceHasData(roofFacePresenter)) continue;

                var roofSlope = new VIRoofSlopeDoc
                                    {
                                        SlopeFacing = roofFacePresenter.Slope,
                                        HailHits = roofFacePresenter.HailHits,
                                        FootFall = roofFacePresenter.FootFall,
                                        ReplacementThreshold = roofFacePresenter.ReplacementThreshold,
                                        SFPerSlope = roofFacePresenter.SFPerSlope
                                    };
                _roofItems.Add(null, roofSlope);
            }
        }
    }
}
