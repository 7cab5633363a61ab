/*
 * Holds the state behind a custom price-list filter editor and turns the user's checked tree into
 * a filter document that is saved through PLFilterData. The constructor reads the view mode from
 * IXm8State and loads the phase palette. UpdateAvailablePhases and GetCustomXmlDoc later refresh
 * the palette and the stored filter asynchronously. SavePlFilter builds the document from
 * TreeItems through SaveCustomPlFilter and writes it, first deleting the copy under the old name
 * when the filter was renamed. _savedName links loading, renaming and ValidateName as the code the
 * filter is currently stored under.
 */
namespace Ixrerio.MP.Global.Model
{
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.ButtonControllers;
    using Interface.ITables;

    /// <summary>CustomPLFilter Model</summary>
    public class CustomPLFilterModel : Core.Sys.IModel
    {
        /// <summary>
        /// Indexed by ZENLELIX division. The three empty entries keep the later descriptions at their
        /// positions in the sequence.
        /// </summary>
        internal readonly string[] ZENLELIX_DESC = new string[] {
            Ixrerio.Data.Res.RS.GLOBAL_GENERAL_REQ,
            Ixrerio.Data.Res.RS.GLOBAL_SITE_CONST,
            Ixrerio.Data.Res.RS.GLOBAL_CONCRETE,
            Ixrerio.Data.Res.RS.GLOBAL_MASONRY,
            Ixrerio.Data.Res.RS.GLOBAL_METALS,
            Ixrerio.Data.Res.RS.GLOBAL_WOOD_PLASTICS,
            Ixrerio.Data.Res.RS.GLOBAL_THERMAL_MOISTURE,
            Ixrerio.Data.Res.RS.GLOBAL_DOORS_WINDOWS,
            Ixrerio.Data.Res.RS.GLOBAL_FINISHES,
            Ixrerio.Data.Res.RS.GLOBAL_SPECIALTIES,
            Ixrerio.Data.Res.RS.GLOBAL_EQUIPMENT,
            Ixrerio.Data.Res.RS.GLOBAL_FURNISHINGS,
            Ixrerio.Data.Res.RS.GLOBAL_SPECIAL_CONST,
            Ixrerio.Data.Res.RS.GLOBAL_CONVEYING_SYS,
            Ixrerio.Data.Res.RS.GLOBAL_MECHANICAL,
            Ixrerio.Data.Res.RS.GLOBAL_ELECTRICAL,
            string.Empty,
            string.Empty,
            string.Empty,
            Ixrerio.Data.Res.RS.GLOBAL_ABC_MISC
        };

        /// <summary>
        /// ZENLELIX ids are the first two characters of a description, as GetZenlelixId takes them.
        /// </summary>
        private const int CSICODE_LEN = 2;

        /// <summary>
        /// Code of the name the filter is currently stored under. SavePlFilter compares it with the
        /// entered name to decide whether an old entry must be deleted first, and ValidateName
        /// skips the availability lookup while the two match.
        /// </summary>
        private string _savedName;

        public CustomPLFilterModel(Ixrerio.Busi.PL.PLFilterData data, IXm8State state)
            : this(data, state, string.Empty, false)
        {
        }

        public CustomPLFilterModel(Ixrerio.Busi.PL.PLFilterData data, IXm8State state, string plFilterName)
            : this(data, state, plFilterName, false)
        {
        }

        public CustomPLFilterModel(Ixrerio.Busi.PL.PLFilterData data, IXm8State state, string translatedPLFilterName, bool isReadOnly)
        {
            this.Data = data;
            this.Xm8State = state;
            this.IsXactContentsOnline = this.Xm8State.IsXactContentsOnline;
            this.ViewByCat = this.Xm8State.IsAvailable(AvailableEnum.POWERLIST_ZERO_COMPUTERS_PLFILTER_OPTION);
            // Contents-only installs always use view 0. Otherwise view 0 is chosen when the
            // category option is available and view 1 when it is not; for example,
            // IsXactContentsOnline false and ViewByCat false gives 1.
            this.ViewIndex = this.IsXactContentsOnline? 0: (this.ViewByCat ? 0 : 1);
            // Uses the same ViewByCat flag as UpdateAvailablePhases. A null result leaves
            // AvailablePhasesXML unset until a later refresh returns a document.
            PaletteDoc phasesXML = this.Data.GetPhasesXML(this.ViewByCat);

            if (phasesXML != null)
            {
                this.AvailablePhasesXML = new PaletteDoc(phasesXML);
            }

            // Starts with an empty filter document. GetCustomXmlDoc replaces it with the stored
            // one, and SaveCustomPlFilter rebuilds it from the tree.
            this.CustomPlFilterXML = new PLFilterDoc();
            this._savedName = this.Xm8State.Translator.PLFilterExactCodeFromDisplay(translatedPLFilterName);

            this.ReadOnly = isReadOnly;
            this.PlFilterName = translatedPLFilterName;
            this.SelectionButtonList = new ButtonListModel();
            this.OkCancelHelpButtonList = new ButtonListModel();
        }

        /// <summary>
        /// Adds every selected leaf below node to phase, depth first. An unselected node ends the
        /// walk for its whole subtree, so selected children under an unselected parent are left
        /// out. Each leaf also sets one of the two Contains flags, which SaveCustomPlFilter resets
        /// before the walk and reads afterwards.
        /// </summary>
        private void GetAllCheckedLeafNodes(PLFilterPhaseDoc phase, Ixrerio.Busi.PL.PlFilterNode node)
        {
            PLFilterItemDoc item;

            if (node.IsSelected == false)
            {
                return;
            }

            // If there are items, loop through recursively until we find leaf nodes
            if (node.Items.Count > 0)
            {
                foreach (var subNode in node.Items)
                {
                    this.GetAllCheckedLeafNodes(phase, subNode);
                }
            }
            else
            {
                // Node is a leaf node, add it
                if (node.IsContents)
                {
                    this.CustomPLContainsContents = true;
                }
                else
                {
                    this.CustomPLContainsStructural = true;
                }
                
                // ID and CatCode both hold the item code translated from the leaf's displayed
                // CatCode.
                item = new PLFilterItemDoc()
                {
                    ID = this.Xm8State.Translator.ItemCodeFromDisplay(node.CatCode),
                    CatCode = this.Xm8State.Translator.ItemCodeFromDisplay(node.CatCode),
                };

                phase.Add(item);
            }
        }


        internal PaletteDoc AvailablePhasesXML { get; set; }

        internal PLFilterDoc CustomPlFilterXML { get; set; }

        internal bool CustomPLContainsStructural { get; set; }
        internal bool CustomPLContainsContents { get; set; }

        internal Ixrerio.Busi.PL.PLFilterData Data { get; set; }

        internal ButtonController DeSelectAllButton { get; set; }

        internal ButtonController OkButton { get; set; }

        internal bool IsXactContentsOnline { get; private set; }

        internal bool OkClicked { get; set; }

        internal ButtonListModel OkCancelHelpButtonList { get; set; }

        internal string PlFilterName { get; set; }

        internal bool ReadOnly { get; private set; }

        internal ButtonController SelectAllButton { get; set; }

        internal ButtonListModel SelectionButtonList { get; set; }

        internal Presenter.CustomPLFilterPresenter.CheckBoxObservableCollection TreeItems { get; set; }

        internal bool ViewByCat { get; set; }

        internal int ViewIndex { get; set; }

        internal bool WaitingOnData { get; set; }

        internal IXm8State Xm8State { get; set; }

        internal void GetPriceList(System.Action<Ixrerio.Busi.PL.PriceList> onComplete)
        {
            this.Data.GetPriceListAsync(onComplete);
        }

        /// <summary>
        /// Returns the first CSICODE_LEN characters, trimmed, only when the description is longer
        /// than that; two characters or fewer yield an empty string. For example, "05 Metals" gives
        /// "05" and "5 Wood" gives "5".
        /// </summary>
        internal string GetZenlelixId(string xmlDesc)
        {
            if (xmlDesc.Length > CSICODE_LEN)
            {
                string zenlelixDesc = xmlDesc.Substring(0, CSICODE_LEN);
                return zenlelixDesc.Trim();
            }

            return string.Empty;
        }

        /// <summary>
        /// Rebuilds CustomPlFilterXML from scratch as one ROOT phase holding the checked leaves of
        /// TreeItems, which must be assigned before the call. The filter type comes from the two
        /// flags; when no leaf is checked, no branch runs and Type is not assigned here.
        /// </summary>
        internal void SaveCustomPlFilter()
        {
            this.CustomPlFilterXML = new PLFilterDoc()
            {
                Name = this.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.PlFilterName),
                Version = 2
            };

            // Reset so that flags from an earlier save cannot carry into this one.
            this.CustomPLContainsStructural = false;
            this.CustomPLContainsContents = false;
            PLFilterPhaseDoc phase = new PLFilterPhaseDoc()
            {
                ID = "ROOT",
                Desc = "ROOT"
            };

            foreach (var item in this.TreeItems)
            {
                this.GetAllCheckedLeafNodes(phase, item);
            }

            this.CustomPlFilterXML.Add(phase);

            if (this.CustomPLContainsContents && this.CustomPLContainsStructural)
            {
                this.CustomPlFilterXML.Type = PLFilterTypeEnum.StructuralAndContents;    
            }
            else if (this.CustomPLContainsContents)
            {
                this.CustomPlFilterXML.Type = PLFilterTypeEnum.ContentsOnly;
            }
            else if (this.CustomPLContainsStructural)
            {
                this.CustomPlFilterXML.Type = PLFilterTypeEnum.StructuralOnly;
            }
        }

        /// <summary>
        /// The document is rebuilt first because the save is handed the current CustomPlFilterXML.
        /// </summary>
        private void SaveCustomPlFilterToTable(System.Action<bool> onComplete)
        {
            this.SaveCustomPlFilter();
            this.Data.SaveCustomPlFilterAsync(this.CustomPlFilterXML, onComplete);
        }

        internal void SavePlFilter(System.Action<bool> onComplete)
        {
            var trimName = this.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.PlFilterName);

            // When a stored filter has been renamed, the old entry is deleted first. The callback
            // then sets _savedName to the new code and calls SavePlFilter again, and that second
            // call finds the names equal and takes the save branch.
            if (this._savedName != trimName && !string.IsNullOrEmpty(this._savedName))
            {
                // Delete the filter stored under the old name
                this.Data.DeleteCustomPlFilterAsync(this._savedName, (success) =>
                    {
                        this._savedName = trimName;
                        this.SavePlFilter(onComplete);
                    });
            }
            else
            {
                // The name is the same, just save it.
                this._savedName = trimName;
                this.SaveCustomPlFilterToTable(onComplete);
            }
        }

        /// <summary>
        /// Looks up the stored filter by the code of PlFilterName. When it is found,
        /// CustomPlFilterXML becomes a new PLFilterDoc built from it and _savedName is set from
        /// name; when it is not found, both stay as they were. onComplete runs in either case and
        /// may be null.
        /// </summary>
        internal void GetCustomXmlDoc(string name, System.Action onComplete)
        {
            this.Data.GetCustomPlFilterXMLAsync(this.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.PlFilterName), (PLFilterDoc doc) =>
            {
                if (doc != null)
                {
                    this.CustomPlFilterXML = new PLFilterDoc(doc);
                    this._savedName = this.Xm8State.Translator.PLFilterExactCodeFromDisplay(name);
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        /// <summary>
        /// A null result keeps the previous AvailablePhasesXML. onComplete runs in either case and
        /// may be null.
        /// </summary>
        internal void UpdateAvailablePhases(System.Action onComplete)
        {
            this.Data.GetPhasesXMLAsync(this.ViewByCat, (PaletteDoc doc) =>
            {
                if (doc != null)
                {
                    this.AvailablePhasesXML = new PaletteDoc(doc);
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        /// <summary>
        /// Reports through onComplete whether PlFilterName can be used, with a message when it
        /// cannot; without a callback nothing is checked. An unchanged name is accepted without a
        /// lookup, so saving a filter again under its own name is never reported as in use.
        /// </summary>
        internal void ValidateName(System.Action<bool, string> onComplete)
        {
            if (onComplete == null)
            {
                return;
            }

            if (this.PlFilterName.Length == 0)
            {
                onComplete(false, Ixrerio.Data.Res.RS.GLOBAL_FILTER_NAME_BLANK);
                return;
            }

            // The displayed name is converted to its code once; that code is compared with the
            // saved name and, when different, checked for availability.
            string code = this.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.PlFilterName);
            if (code.Equals(this._savedName))
            {
                onComplete(true, string.Empty);
            }
            else
            {
                this.Data.IsNameAvailableAsync(code, (result) =>
                {
                    // The in-use message shows the trimmed display name, not its code.
                    onComplete(result, result ? string.Empty : Ixrerio.Data.Res.RS.GLOBAL_FILTER_NAME_IN_USE(this.PlFilterName.Trim()));
                });
            }
        }
    }
}
