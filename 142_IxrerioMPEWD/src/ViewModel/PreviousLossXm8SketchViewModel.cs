using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Sys.ScaledXML;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using IDocument = Sketch.CoreInterface.IDocument;

namespace Ixrerio.MP.EWD.ViewModel {
    /// <summary>
    /// Sketch page for an Ixrerio previous loss: choose a sketch and a level, preview it, and copy the
    /// loss's sketches into the current estimate.
    /// </summary>
    public class PreviousLossXm8SketchViewModel : PreviousLossXm8ViewModel<PrevLossXm8Doc> {
        // indices into the colletions in _sketchDocs list
        private const int SKETCH_NAME = 0;
        private const int DOC_INDEX = 1;
        private const int LEVEL_NAME = 2;
        private const int LEVEL_ID = 3;

        /// <summary>
        /// Width and height of the square preview area, in sketch units.
        /// </summary>
        private const int SKETCH_WINDOW_SIZE = 350;

        private static readonly XMLTag ATTR_SKTS = XMLTagStrings.GetTag("SKETCHDOCUMENTS");
        private static readonly XMLTag ATTR_SKT_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SKT_FROM_PREV_LOSS = XMLTagStrings.GetTag("fromPrevLoss");
        private static readonly XMLTag ATTR_SKT_GRP_ID = XMLTagStrings.GetTag("key");

        private RelayCommand _addToSketchCommand;
        private object _currentSketchLevel;

        private EstData _estData;
        private IDocument _previousSketchDoc;
        private List<string[]> _sketchDocs;

        public string _selectedLevel { get; set; }
        public string _selectedSketch { get; set; }

        public PreviousLossXm8SketchViewModel(PrevLossXm8Doc previousLoss, EstData estData) : base(previousLoss) {
            _estData = estData;
            // The previous loss sketch document is loaded once, for this claim, when the page is
            // built.
            _estData.LoadPrevLossSketchDocument(previousLoss.ClaimNumber);
            _previousSketchDoc = _estData.PrevLossSketchDocument;
            LevelCollection = new ObservableCollection<string>();
            SketchCollection = new ObservableCollection<string>();
        }

        public override string GetHeaderTitle() {
            return RS.SKETCH;
        }

        public override void InitializeDataFromPreviousLoss() {
            PopulatbrimeRelCollection();
        }

        public RelayCommand AddToSketchCommand {
            get {
                if (_addToSketchCommand == null)
                    _addToSketchCommand = new RelayCommand(OnAddToSketchCommand);
                return _addToSketchCommand;
            }
        }

        public object CurrentSketchLevel {
            get { return _currentSketchLevel; }
            set {
                _currentSketchLevel = value;
                OnChange("CurrentSketchLevel");
            }
        }

        public ObservableCollection<string> LevelCollection { get; private set; }

        public string SelectedLevel {
            get { return _selectedLevel; }
            set {
                if (_selectedLevel != value) {
                    _selectedLevel = value;

                    LoadSketchLevel();
                    OnChange("SelectedLevel");
                }
            }
        }

        public string SelectedSketch {
            get { return _selectedSketch; }
            set {
                if (_selectedSketch != value) {
                    _selectedSketch = value;
                    // The level is cleared through the field so PopulateLevelCollection's
                    // assignment of the first level always counts as a change and reloads the
                    // preview.
                    _selectedLevel = string.Empty;

                    PopulateLevelCollection();
                    OnChange("SelectedSketch");
                }
            }
        }

        public ObservableCollection<string> SketchCollection { get; private set; }

        private void LoadSketchLevel() {
            // silent exit if there is no current doc to draw
            if (_previousSketchDoc == null)
                return;

            // find the current sketch doc index and level id that is in the SelectedLevel
            int currentSketchDocIndex = 0;
            int currentLevelId = 0;
            for (int i = 0; i < _sketchDocs.Count; ++i) {
                if (_sketchDocs[i][SKETCH_NAME] == SelectedSketch
                    && _sketchDocs[i][LEVEL_NAME] == SelectedLevel) {
                    currentSketchDocIndex = Convert.ToInt32(_sketchDocs[i][DOC_INDEX]);
                    currentLevelId = Convert.ToInt32(_sketchDocs[i][LEVEL_ID]);
                }
            }

            const float sketchWindowSize = PreviousLossXm8SketchViewModel.SKETCH_WINDOW_SIZE;
            var rect = new SketchRect(0, 0, sketchWindowSize, sketchWindowSize);
            CurrentSketchLevel = _previousSketchDoc.GetLevelPrintImageUIElement(
                currentSketchDocIndex, rect, (SktID)currentLevelId, 0, false);
        }

        private void OnAddToSketchCommand() {
            ImportCurrentPrevLossSketch();
        }

        private void PopulateLevelCollection() {
            LevelCollection.Clear();
            for (int i = 0; i < _sketchDocs.Count; ++i) {
                if (_sketchDocs[i][SKETCH_NAME] == SelectedSketch) {
                    LevelCollection.Add(_sketchDocs[i][LEVEL_NAME]);
                }
            }

            // Import is allowed only when the chosen sketch has levels and the estimate is not
            // read-only.
            AddToSketchCommand.IsEnabled = LevelCollection.Count > 0 && !_estData.IsReadOnlyStatus();

            SelectedLevel = (LevelCollection.Count > 0) ? LevelCollection.First() : string.Empty;
        }

        private void PopulatbrimeRelCollection() {
            SketchCollection.Clear();

            // silent exit if there is no current doc to draw
            if (_previousSketchDoc == null) {
                return;
            }

            // prepare the parallel lists of data to be set
            List<string> levelName = new List<string>();
            List<Int32> sketchDocIndex = new List<Int32>();
            List<SktID> sketchLevelId = new List<SktID>();
            _previousSketchDoc.GetLevelNamesAndIds(levelName, sketchDocIndex, sketchLevelId);

            // The source lists run parallel: entry i of each list describes the same level.
            int levelCount = levelName.Count;
            if (levelCount > 0) {
                // initialize the loop variables to the condition that will indicate that the first sketch
                // needs to be added to the sketch collection, and that sketch's name needs to be fetched
                int currentDocIndex = -1;
                string currentSketchName = "";

                // prepare the full collection of sketches and levels, all kept "parallel"
                // there is an assumption that the levels are kept contiguous in the source lists
                _sketchDocs = new List<string[]>();

                for (int i = 0; i < levelCount; ++i) {
                    // if the doc index has changed, then add it to the 
                    // sketch collection, and fetch its sketch name
                    if (currentDocIndex != sketchDocIndex[i]) {
                        currentSketchName = _previousSketchDoc.GetName(sketchDocIndex[i]);
                        if (string.IsNullOrEmpty(currentSketchName)) {
                            // Unnamed sketches get a one-based label, for example doc index 0
                            // shows as "Sketch 1".
                            currentSketchName = string.Format("Sketch {0}", sketchDocIndex[i] + 1);
                        }
                        SketchCollection.Add(currentSketchName);
                        currentDocIndex = sketchDocIndex[i];
                    }

                    _sketchDocs.Add(new string[] {
                            currentSketchName, // SKETCH_NAME
                            currentDocIndex.ToString(), // DOC_INDEX
                            levelName[i], //LEVEL_NAME
                            ((long)sketchLevelId[i]).ToString() // LEVEL_ID
                        });
                }
            }

            // When no sketch was found, no sketch is selected.
            if (SketchCollection.Count > 0)
                SelectedSketch = SketchCollection.First();
        }

        /// <summary>
        /// Starts at SKETCH{DocCount+1} and counts up until no existing sketch element has that
        /// name, for example with 2 docs and SKETCH3 taken the result is SKETCH4.
        /// </summary>
        private void GetNewSketchName(out string name) {
            int newCount = _estData.SketchDocument.DocCount;
            bool foundMatch;

            do {
                foundMatch = false;
                name = string.Format("SKETCH{0}", newCount + 1);
                Element sketchesEle = _estData.SketchElement;
                if (sketchesEle != null) {
                    for (Element sketchEle = sketchesEle.FirstChild; sketchEle != null; sketchEle = sketchEle.NextSib) {
                        string attrName = sketchEle.GetAttributeValue(ATTR_SKT_NAME);
                        if (attrName != null && attrName == name) {
                            newCount++;
                            foundMatch = true;
                            break;
                        }
                    }
                }
            } while (foundMatch);
        }

        private void ImportCurrentPrevLossSketch() {
            // silent exit if there is no current doc to draw
            if (PreviousLoss.SketchElement == null) {
                return;
            }

            EstData estData = _estData;

            // make sure that there is a Sketch Documents element available
            // and a Sketch Document object to add the import to
            estData.LoadSketchDocument();

            // serialize the sketch documents into the xactddoc
            List<string> sketchNames = new List<string>();
            // With no sketches element yet, an empty one is created under the head element before
            // the imported sketches are added.
            if (estData.SketchElement == null) {
                // if there are no sketch docs serialized out,
                // then the sketchelement will be null, so create it.
                Element sketchEle = estData.GetDOM().CreateElement(ATTR_SKTS);
                estData.GetDOM().HeadElement.AppendChild(sketchEle);
            } else {
                // set up the grouping before adding to the sketch document
                estData.SketchDocument.InsertSketchDocsIntoGrouping();
                // The sketch merges into the estimate XML as bytes; the merged XML is read back into the DOM (as
                // EDPL.SaveRestorePoint does).
                byte[] domBytes;
                estData.GetDOM().Write(out domBytes, false, true);
                byte[] merged = estData.SketchDocument.MergeIntoGaltetra(domBytes, false);
                if (merged != null)
                    estData.GetDOM().ReadFromBuffer(merged);
            }

            for (Element sketchEle = PreviousLoss.SketchElement.FirstChild; sketchEle != null; sketchEle = sketchEle.NextSib) {
                // validate the name of the incoming sketch against the sketch documents already in the estimate
                // if the incoming name matches one already in the estimate, it is clobbered.
                // modify the name of the incoming sketch document until it doesn't have a conflict.
                string sketchName;
                GetNewSketchName(out sketchName);
                // Names are collected so the grouping can be synced with exactly the imported
                // sketches afterwards.
                sketchNames.Add(sketchName);
                sketchEle.SetAttributeValue(ATTR_SKT_NAME, sketchName);
                sketchEle.WriteAttribute(ATTR_SKT_FROM_PREV_LOSS, 1);

                // zero out all the sketch items' group Ids, in preparation for a modification
                // to the grouping, in which default groupings are made if duplicates are found
                ZeroOutSketchGrpIDs(sketchEle);
                estData.SketchElement.AppendChildWithID(sketchEle);
            }

            // just call set up on the sketch document now, rather than on openSketchEditor()
            // this allows the sketch to appear as part of the estimate
            byte[] estimateBytes;
            estData.GetDOM().Write(out estimateBytes, false, true);
            estData.SketchDocument.OpenDocument(estimateBytes);

            // make sure that the sketch grouping reflects the incoming sketch documents brought over from the previous loss
            estData.SketchDocument.SyncGroupingWithSketchObjects(sketchNames);

            // refresh the estimate ctrl so that it will indicate if there are now sketches in the estimate
            if (estData.SketchHost.Workspace != null) {
                estData.SketchHost.Workspace.RefreshCtrl(false, false, true);
            }
        }

        /// <summary>
        /// Resets the group key to "GRP0" on this element and recursively on its children, stopping
        /// below any element that has no key.
        /// </summary>
        private void ZeroOutSketchGrpIDs(Element sketchEle) {
            string grpAttrDesc = sketchEle.GetAttributeValue(ATTR_SKT_GRP_ID);
            if (grpAttrDesc != null) {
                sketchEle.SetAttributeValue(ATTR_SKT_GRP_ID, "GRP0");
                for (Element childEle = sketchEle.FirstChild; childEle != null; childEle = childEle.NextSib) {
                    ZeroOutSketchGrpIDs(childEle);
                }
            }
        }
    }
}
