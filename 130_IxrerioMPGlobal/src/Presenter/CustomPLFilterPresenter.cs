/*
 * Shows a dialog for building a custom price-list filter as a checkbox tree and saves the user's
 * picks. The tree is either categories holding items or divisions holding phases holding items,
 * and nodes are ticked where they match a saved filter. Loading is a chain of model callbacks:
 * load the saved filter if a name is set, then `UpdateAvailablePhases`, then `ResetTree`, then map
 * the saved filter to keys, then build the tree. `WaitingOnData` guards each step, so each
 * callback must clear it before starting the next step. The OK button is enabled only when some
 * node is ticked and the name is not blank, and OK runs validate, then save, then close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class CustomPLFilterPresenter : PresenterDialog<CustomPLFilterModel>
    {
        /// <summary>
        /// Last "something is ticked" value, set either by the tree collection's callback or by the
        /// recount that `ResetTree` does after a rebuild.
        /// </summary>
        private bool _atLeastOneItemChecked;

        public CustomPLFilterPresenter([NotNull] CustomPLFilterModel model) : base(model)
        {
            // Buttons are built first so that `_model.OkButton` already exists before any tree
            // callback reaches `ChangeOkEnabled`.
            SetupButtons();
            TreeItems = new CheckBoxObservableCollection(OnItemChecked);
            // Starts the async load chain; the tree stays empty until the model callbacks finish.
            GetCustomXMLAsync();
        }

        public override void Initialized()
        {
        }

        public override bool OnClosing()
        {
            // Clearing goes through `CheckBoxObservableCollection.ClearItems`, which removes nodes
            // one at a time so the `PropertyChanged` handler on each top-level node is detached.
            TreeItems.Clear();
            return base.OnClosing();
        }

        public bool ViewLoading { get; set; }

        /// <summary>
        /// Builds one child node per palette item under `phaseNode` and returns the parent's
        /// tri-state: true if every item is selected, false if none, null if mixed. For example,
        /// items selected true, true, false give true, then true, then null. With no items the
        /// node's current `IsSelected` is returned unchanged. An item counts as selected when "path
        /// ID" is a key in `available`.
        /// </summary>
        [CanBeNull]
        private bool? AddItemNodes([NotNull] PlFilterNode phaseNode, [NotNull] PhaseDoc phaseDoc, [NotNull] string path,
            [NotNull] Dictionary<string, bool> available)
        {
            bool? parentAllWithin = phaseNode.IsSelected;

            PaletteItemDoc itemDoc;
            if (phaseDoc.PaletteItems.GetFirst(out itemDoc))
            {
                var itemNodes = new ObservableCollection<PlFilterNode>();
                do
                {
                    // The category and selector are joined into one code and then converted to its
                    // display form; the description is converted the same way.
                    string cat = Item.BuildCode(itemDoc.Category, itemDoc.Selector);
                    string itemCode = _model.Xm8State.Translator.ItemCodeToDisplay(cat);
                    string dbdesc = itemDoc.Desc;
                    string itemDesc = _model.Xm8State.Translator.ItemDescToDisplay(itemDoc.Category, itemDoc.Selector,
                        dbdesc);

                    // Lookup key, for example path "A" and item ID "X" give "A X". It has to match
                    // the keys built by `MapByCat` or `MapByPhase` for the current view.
                    string myId = string.Join(" ", path, itemDoc.ID);
                    bool isAvailable = available.ContainsKey(myId);

                    var itemNode = new PlFilterNode(phaseNode)
                    {
                        Type = PlFilterNodeType.Item,
                        CatCode = itemCode,
                        Description = itemDesc,
                        Id = itemDoc.ID,
                        IsCategory = _model.ViewByCat,
                        IsSelected = isAvailable,
                        IsContents = phaseNode.IsContents
                    };

                    // The first item seeds the tri-state; after that any item that differs turns
                    // it to null, and once null it stays null.
                    if (itemNodes.Count == 0)
                    {
                        parentAllWithin = itemNode.IsSelected;
                    }
                    else if (parentAllWithin != null)
                    {
                        if (parentAllWithin != itemNode.IsSelected)
                        {
                            parentAllWithin = null;
                        }
                    }

                    itemNodes.Add(itemNode);
                } while (phaseDoc.PaletteItems.GetNext(ref itemDoc));

                // Children are ordered by `Id` as strings, so "10" sorts before "9".
                phaseNode.Items = new ObservableCollection<PlFilterNode>(itemNodes.OrderBy(node => node.Id));
            }

            return parentAllWithin;
        }

        private void DeSelectAllClicked()
        {
            SetAllSelectionToBool(false);
        }

        /// <summary>
        /// A blank name means a new filter: an empty `PLFilterDoc` is used and the flow goes
        /// straight to loading phases. Otherwise the saved XML is fetched first.
        /// </summary>
        private void GetCustomXMLAsync()
        {
            if (string.IsNullOrEmpty(PlFilterName))
            {
                _model.CustomPlFilterXML = new PLFilterDoc();
                UpdateAvailablePhases();
            }
            else
            {
                if (!WaitingOnData)
                {
                    WaitingOnData = true;
                    _model.GetCustomXmlDoc(PlFilterName, () =>
                    {
                        // Must be cleared before `UpdateAvailablePhases`, which does nothing while
                        // `WaitingOnData` is true.
                        WaitingOnData = false;
                        UpdateAvailablePhases();
                    });
                }
            }
        }

        /// <summary>
        /// Category view: one flat level of categories taken from the first ZENLELIX code's phases, each
        /// holding its items. A price list on the model decides whether contents or non-contents
        /// categories are hidden.
        /// </summary>
        private void LoadCatTree([NotNull] Dictionary<string, bool> available)
        {
            // With no price list both kinds of category show. With contents online, only contents
            // categories show. Otherwise non-contents categories always show and contents
            // categories show only if the contents item data is available.
            bool showContents = true;
            bool showZenlelix = true;
            if (_model.Data.PL != null)
            {
                if (_model.Xm8State.IsXactContentsOnline)
                {
                    showContents = true;
                    showZenlelix = false;
                }
                else
                {
                    showZenlelix = true;
                    showContents = _model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.XMContentsItemData);
                }
            }

            ZENLELIXCodeDoc zenlelix;
            PhaseDoc phase;
            // Only the phases of the first ZENLELIX code become categories; any further codes are
            // not read here.
            if (_model.AvailablePhasesXML.ZENLELIXCodes.GetFirst(out zenlelix) && zenlelix.Phases != null && zenlelix.Phases.GetFirst(out phase))
            {
                do
                {
                    bool isContents = false;
                    if (_model.Data.PL != null)
                    {
                        Ixrerio.Data.PLDoc.CategoryDoc cat;
                        _model.Data.PL.PLDoc.Categories.Get(phase.ID, out cat);
                        if (cat != null)
                        {
                            isContents = cat.IsContents;
                            // Categories not found in the price list are always shown. Only known
                            // categories are filtered by the contents and ZENLELIX flags.
                            if ((!isContents && !showZenlelix) || (isContents && !showContents))
                            {
                                // In a do-while, `continue` jumps to the `GetNext` condition, so
                                // skipping a category still advances to the next phase.
                                continue;
                            }
                        }
                    }

                    var phaseNode = new PlFilterNode(null)
                    {
                        Type = PlFilterNodeType.Phase,
                        Id = _model.Xm8State.Translator.CatCodeToDisplay(phase.ID),
                        Description = _model.Xm8State.Translator.CatDescToDisplay(phase.ID, phase.Desc),
                        IsCategory = _model.ViewByCat,
                        IsContents = isContents
                    };

                    // The display category code doubles as the item path, matching the
                    // "category-display code" keys from `MapByCat`.
                    phaseNode.IsSelected = AddItemNodes(phaseNode, phase, phaseNode.Id, available);

                    // Unlike the phase view, this adds to the existing `TreeItems` collection,
                    // which `ResetTree` cleared beforehand.
                    TreeItems.Add(phaseNode);
                } while (zenlelix.Phases.GetNext(ref phase));
            }
        }

        /// <summary>
        /// Phase view: one node per ZENLELIX code, each holding its phases, each holding its items.
        /// Both levels carry the same all, none or mixed tri-state as `AddItemNodes`.
        /// </summary>
        private void LoadPhaseTree([NotNull] Dictionary<string, bool> available)
        {
            ZENLELIXCodeDoc zenlelix;
            if (_model.AvailablePhasesXML.ZENLELIXCodes.GetFirst(out zenlelix))
            {
                var divisionNodes = new ObservableCollection<PlFilterNode>();
                do
                {
                    var divisionNode = new PlFilterNode(null)
                    {
                        Type = PlFilterNodeType.ZENLELIX,
                        Id = zenlelix.ID
                    };
                    try
                    {
                        // ZENLELIX ids are taken as 1-based indexes into ZENLELIX_DESC, so id "3" reads
                        // element 2. An id that is not numeric or is out of range falls back to
                        // the error text.
                        divisionNode.Description = _model.ZENLELIX_DESC[Convert.ToInt32(zenlelix.ID) - 1];
                    }
                    catch
                    {
                        divisionNode.Description = Ixrerio.Data.Res.RS.GLOBAL_ZENLELIX_ERR;
                    }

                    if (zenlelix.Phases != null)
                    {
                        PhaseDoc phaseDoc;

                        bool? parentAllWithin;
                        // Starts as the division's own value, so a division with no phases keeps
                        // it.
                        parentAllWithin = divisionNode.IsSelected;

                        if (zenlelix.Phases.GetFirst(out phaseDoc))
                        {
                            do
                            {
                                string phaseDesc = phaseDoc.Desc;
                                int phaseCode;
                                // Only numeric phase IDs go through the translator, which gets a
                                // stripped display description; other IDs keep the raw
                                // description.
                                if (int.TryParse(phaseDoc.ID, out phaseCode))
                                {
                                    phaseDesc = _model.Xm8State.Translator.PhaseDescToDisplayStripID(phaseCode, phaseDesc);
                                }

                                var phase = new PlFilterNode(divisionNode)
                                {
                                    Type = PlFilterNodeType.Phase,
                                    Id = phaseDoc.ID,
                                    Description = phaseDesc,
                                    IsCategory = _model.ViewByCat
                                };

                                // Items are keyed by the ZENLELIX ID, not the phase ID, so keys
                                // from `MapByPhase` must begin with that ID.
                                phase.IsSelected = AddItemNodes(phase, phaseDoc, zenlelix.ID, available);

                                if (divisionNode.Items.Count == 0)
                                {
                                    parentAllWithin = phase.IsSelected;
                                }
                                else if (parentAllWithin != null)
                                {
                                    if (parentAllWithin != phase.IsSelected)
                                    {
                                        parentAllWithin = null;
                                    }
                                }

                                divisionNode.Items.Add(phase);
                            } while (zenlelix.Phases.GetNext(ref phaseDoc));

                            divisionNode.IsSelected = parentAllWithin;
                        }
                    }

                    divisionNodes.Add(divisionNode);
                } while (_model.AvailablePhasesXML.ZENLELIXCodes.GetNext(ref zenlelix));

                // The whole collection is replaced, so the setter raises a `TreeItems` change.
                // Divisions are ordered by ID as strings.
                TreeItems = new CheckBoxObservableCollection(
                    divisionNodes.OrderBy(d => d.Id), OnItemChecked);
            }
        }

        /// <summary>
        /// Turns the saved filter into tree keys for the category view, as "displayed category +
        /// space + full item code". Every value is true and only the first filter phase is read.
        /// </summary>
        [NotNull]
        private Dictionary<string, bool> MapByCat()
        {
            var selectedTreeNodes = new Dictionary<string, bool>();

            PLFilterPhaseDoc phase;
            if (_model.CustomPlFilterXML.GetFirst(out phase))
            {
                PLFilterItemDoc filterItem;
                if (phase.GetFirst(out filterItem))
                {
                    string cat = null, sel = null;
                    do
                    {
                        Item.ExtractCodePieces(filterItem.CatCode, out cat, out sel);
                        string catDisplay = _model.Xm8State.Translator.CatCodeToDisplay(cat);
                        selectedTreeNodes.Add(string.Join(" ", catDisplay, filterItem.CatCode), true);
                    } while (phase.GetNext(ref filterItem));
                }
            }

            return selectedTreeNodes;
        }

        [NotNull]
        private Dictionary<string, bool> MapByPhase(PriceList pl)
        {
            PLFilterPhaseDoc phase;
            var selectedTreeNodes = new Dictionary<string, bool>();

            PLFilterItemDoc filterItem;
            string cat = null, sel = null;
            Ixrerio.Data.PLDoc.ItemDoc item = null;
            if (_model.CustomPlFilterXML.GetFirst(out phase) && phase.GetFirst(out filterItem))
            {
                do
                {
                    Item.ExtractCodePieces(filterItem.CatCode, out cat, out sel);
                    if (pl.GetItem(cat, sel, out item))
                    {
                        string defactivity = item.DefaultActivity;
                        // A default activity other than "+", "R" or "-" is replaced by an empty
                        // string before the first lookup.
                        if (!("+" == defactivity || "R" == defactivity || "-" == defactivity))
                        {
                            defactivity = string.Empty;
                        }

                        Ixrerio.Data.PLDoc.ItemActivityDoc act = null;
                        // Lookup order: the default activity, then "+", then "R", then "-"; the
                        // first one found supplies the phase ID.
                        if (item.Get(defactivity, out act) || item.Get("+", out act) || item.Get("R", out act) || item.Get("-", out act))
                        {
                            int id = act.PhaseID;
                            PhaseItem phaseItem;
                            if (!_model.Xm8State.PhaseHash.TryGetValue(id, out phaseItem))
                            {
                                // A phase ID not in `PhaseHash` falls back to 112; if that is
                                // missing too, the item is skipped.
                                id = 112;
                                if (!_model.Xm8State.PhaseHash.TryGetValue(id, out phaseItem))
                                {
                                    // As in any do-while, this still runs the `GetNext` condition,
                                    // so the loop moves on to the next filter item.
                                    continue;
                                }
                            }

                            string phaseName = phaseItem.Desc;

                            string phaseCode = id.ToString();
                            // For example phase 45 becomes "45" plus two spaces, then the item
                            // code is appended; IDs of four or more digits are not padded.
                            phaseCode = phaseCode.PadRight(4, ' ');
                            phaseCode += Item.BuildCode(cat, sel);

                            selectedTreeNodes.Add(string.Join(" ", _model.GetZenlelixId(phaseName), phaseCode), true);
                        }
                    }
                } while (phase.GetNext(ref filterItem));
            }
            return selectedTreeNodes;
        }

        /// <summary>
        /// Hands the selection keys to `onComplete`. The category view maps at once, the phase view
        /// waits for the price list, and with no saved filter an empty map is passed so nothing
        /// starts ticked.
        /// </summary>
        private void MapCustomPlFilter([NotNull] Action<Dictionary<string, bool>> onComplete)
        {
            if (_model.CustomPlFilterXML != null)
            {
                if (_model.ViewByCat)
                {
                    onComplete.RunAction(MapByCat());
                }
                else
                {
                    _model.GetPriceList(pl => { onComplete.RunAction(MapByPhase(pl)); });
                }
            }
            else
            {
                onComplete.RunAction(new Dictionary<string, bool>());
            }
        }

        /// <summary>
        /// The flag stays set through validation and saving, so repeated clicks start nothing new;
        /// it is cleared in `OnValidateNameComplete` or in the save callback.
        /// </summary>
        private void OkClicked()
        {
            if (!WaitingOnData)
            {
                WaitingOnData = true;
                _model.ValidateName(OnValidateNameComplete);
            }
        }

        /// <summary>
        /// Called by the tree collection with whether any node anywhere in the tree is ticked.
        /// </summary>
        private void OnItemChecked(bool isChecked)
        {
            _atLeastOneItemChecked = isChecked;

            ChangeOkEnabled();
        }

        private void ChangeOkEnabled()
        {
            // Both a ticked node and a non-blank name are needed, so this is re-run whenever
            // either of them changes.
            _model.OkButton.IsEnabled = _atLeastOneItemChecked && !string.IsNullOrWhiteSpace(PlFilterName);
        }

        /// <summary>
        /// A failed validation clears the busy flag and shows `error`. A successful one saves, and
        /// only a successful save marks OK as clicked and closes; a failed save leaves the dialog
        /// open.
        /// </summary>
        private void OnValidateNameComplete(bool success, [NotNull] string error)
        {
            if (success)
            {
                _model.SavePlFilter(saved =>
                {
                    WaitingOnData = false;
                    if (saved)
                    {
                        _model.OkClicked = true;
                        CloseWindow();
                    }
                });
            }
            else
            {
                WaitingOnData = false;
                SendWarning(error);
            }
        }

        /// <summary>
        /// Rebuilds the tree for the current view. It does nothing while busy or before available
        /// phases exist, and it skips the rebuild if the phase XML has no ZENLELIX codes.
        /// </summary>
        private void ResetTree()
        {
            if (!WaitingOnData && _model.AvailablePhasesXML != null)
            {
                WaitingOnData = true;
                MapCustomPlFilter(available =>
                {
                    if (_model.AvailablePhasesXML.ZENLELIXCodes != null)
                    {
                        TreeItems.Clear();
                        // OK is disabled while rebuilding, then the recount below sets the real
                        // value.
                        _model.OkButton.IsEnabled = false;
                        if (_model.ViewByCat)
                        {
                            LoadCatTree(available);
                        }
                        else
                        {
                            LoadPhaseTree(available);
                        }

                        // Recounted directly because the check callbacks fired while nodes were
                        // inserted can report a partial tree.
                        _atLeastOneItemChecked = TreeItems.HasSelectedItemSomewhereInTree(TreeItems);
                        ChangeOkEnabled();
                    }

                    WaitingOnData = false;
                });
            }
        }

        private void SelectAllClicked()
        {
            SetAllSelectionToBool(true);
        }

        /// <summary>
        /// Sets `IsSelected` only on top-level nodes; any effect on children comes from
        /// `PlFilterNode` itself.
        /// </summary>
        private void SetAllSelectionToBool(bool selected)
        {
            bool isSelected = selected;
            foreach (PlFilterNode phase in TreeItems)
            {
                phase.IsSelected = isSelected;
            }
            ChangeOkEnabled();
        }

        private void SetupButtons()
        {
            _model.SelectAllButton = new ButtonController(true, RS.SELECT_ALL, SelectAllClicked)
            {
                IsEnabled = !ReadOnly
            };
            _model.DeSelectAllButton = new ButtonController(true, RS.DESELECT_ALL, DeSelectAllClicked)
            {
                IsEnabled = !ReadOnly
            };
            _model.SelectionButtonList.CreateButton(_model.SelectAllButton);
            _model.SelectionButtonList.CreateButton(_model.DeSelectAllButton);

            _model.OkCancelHelpButtonList.ListOrientation = Orientation.Horizontal;

            // In read-only mode no OK button is created and the cancel button is labelled Close.
            if (!ReadOnly)
            {
                _model.OkButton = new ButtonController(true, RS.OK, OkClicked) { IsDefault = true };
                _model.OkCancelHelpButtonList.CreateButton(_model.OkButton);
            }

            _model.OkCancelHelpButtonList.CreateButton(
                new ButtonController(true, ReadOnly ? Ixrerio.Data.Res.RS.GLOBAL_CLOSE : RS.CANCEL, CloseWindow));
        }

        /// <summary>
        /// The model callback clears the flag first, because `ResetTree` checks it and would return
        /// at once otherwise.
        /// </summary>
        private void UpdateAvailablePhases()
        {
            if (!WaitingOnData)
            {
                WaitingOnData = true;
                _model.UpdateAvailablePhases(() =>
                {
                    WaitingOnData = false;
                    ResetTree();
                });
            }
        }

        [NotNull]
        public ButtonListModel OkCancelHelpButtonList
        {
            get { return _model.OkCancelHelpButtonList; }
        }

        [NotNull]
        public string PlFilterName
        {
            get { return _model.PlFilterName; }
            set
            {
                // Setting the name re-evaluates OK at once, since a blank name disables it.
                _model.PlFilterName = value;
                OnChange("PlFilterName");
                ChangeOkEnabled();
            }
        }

        [NotNull]
        public string PlFilterMask
        {
            get { return "30g"; }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        [NotNull]
        public ButtonListModel SelectionButtonList
        {
            get { return _model.SelectionButtonList; }
        }

        [NotNull]
        public CheckBoxObservableCollection TreeItems
        {
            get { return _model.TreeItems; }
            set
            {
                _model.TreeItems = value;
                OnChange("TreeItems");
            }
        }

        public int ViewIndex
        {
            get { return _model.ViewIndex; }
            set
            {
                _model.ViewIndex = value;
                OnChange("ViewIndex");
                
                //Check if the user wants to view the PL Components in Categories or Phases by index

                bool switchView = _model.ViewIndex == 0;

                if (switchView != _model.ViewByCat)
                {
                    // The filter is saved while `ViewByCat` still holds the old view, and then the
                    // tree is reloaded for the new view.
                    _model.SaveCustomPlFilter();
                    _model.ViewByCat = switchView;
                    UpdateAvailablePhases();
                }
               
            }
        }

        /// <summary>
        /// Shared busy flag kept on the model. While it is true, `GetCustomXMLAsync`,
        /// `UpdateAvailablePhases`, `ResetTree` and `OkClicked` start nothing.
        /// </summary>
        public bool WaitingOnData
        {
            get { return _model.WaitingOnData; }
            set
            {
                _model.WaitingOnData = value;
                OnChange("WaitingOnData");
            }
        }

        public bool IsXactContentsOnline
        {
            get { return _model.IsXactContentsOnline; }
        }

        /// <summary>
        /// Observable list of top-level nodes that reports "is anything ticked anywhere in the
        /// tree" through the callback. It reports on insert, on removal and whenever an
        /// `IsSelected` value changes on a node or any of its descendants.
        /// </summary>
        public class CheckBoxObservableCollection : ObservableCollection<PlFilterNode>
        {
            private const string IS_SELECTED = "IsSelected";

            private readonly Action<bool> _checked;

            public CheckBoxObservableCollection([NotNull] Action<bool> onChecked)
            {
                _checked = onChecked;
            }

            public CheckBoxObservableCollection([NotNull] IEnumerable<PlFilterNode> nodes, [NotNull] Action<bool> onChecked)
            {
                _checked = onChecked;

                foreach (var node in nodes)
                {
                    Add(node);
                }
            }

            /// <summary>
            /// Removes nodes one by one instead of in bulk so `RemoveItem` runs for each, detaching
            /// handlers and reporting.
            /// </summary>
            protected override void ClearItems()
            {
                while (Count > 0)
                {
                    RemoveAt(0);
                }
            }

            /// <summary>
            /// The handler is attached to the whole subtree before the node is added, and a ticked
            /// or mixed node reports right away. Because that report runs before `base.InsertItem`,
            /// the count it makes does not include the node being inserted.
            /// </summary>
            protected override void InsertItem(int index, [NotNull] PlFilterNode item)
            {
                AddCheckedHandlerToMeAndMyChildren(item);
                if (item.IsSelected == null || (bool) item.IsSelected)
                {
                    Checked(item, new PropertyChangedEventArgs(IS_SELECTED));
                }
                base.InsertItem(index, item);
            }

            private void AddCheckedHandlerToMeAndMyChildren(PlFilterNode root)
            {
                root.PropertyChanged += Checked;
                foreach (PlFilterNode node in root.Items)
                {
                    if (node != null)
                    {
                        AddCheckedHandlerToMeAndMyChildren(node);
                    }
                }
            }

            protected override void RemoveItem(int index)
            {
                this[index].PropertyChanged -= Checked;
                // The state is read before removal because `this[index]` points at another node
                // afterwards.
                bool doFireCheck = this[index].IsSelected == null || (bool) this[index].IsSelected;
                base.RemoveItem(index);
                if (doFireCheck)
                {
                    Checked(this, new PropertyChangedEventArgs(IS_SELECTED));
                }
            }

            /// <summary>
            /// Only `IsSelected` changes report, and the value sent is a full recount of the tree
            /// rather than the changed node's own value.
            /// </summary>
            private void Checked(object sender, [NotNull] PropertyChangedEventArgs e)
            {
                if (e.PropertyName.Equals(IS_SELECTED))
                {
                    if (_checked != null)
                    {
                        _checked(this.HasSelectedItemSomewhereInTree(this));
                    }
                }
            }

            /// <summary>
            /// Depth-first search that returns true as soon as any node at any depth has
            /// `IsSelected` exactly true; mixed (null) nodes only count through their children.
            /// </summary>
            public bool HasSelectedItemSomewhereInTree(ObservableCollection<PlFilterNode> nodes)
            {
                if (nodes.Any(i => { bool? x = i.IsSelected; return x.GetValueOrDefault() && x != null; }))
                {
                    return true;
                }
                return nodes.Any(n => (n != null && HasSelectedItemSomewhereInTree(n.Items)));
            }
        }
    }
}
