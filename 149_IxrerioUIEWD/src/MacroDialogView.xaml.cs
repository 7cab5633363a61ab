/*
 * Shows a macro dialog in which a list of macro option entries chooses which options editor fills
 * a content area. Selecting a list entry, either directly or by clicking its checkbox, calls
 * SetPageContent. That method builds the matching settings control once per option type, connects
 * it to the presenter's sub-presenter, fills it from the macro document when that section exists,
 * and caches it. Double-clicking a row toggles its checkbox unless the presenter is read-only.
 * OnInitialize sets the code field's mask and subscribes to presenter warnings, and closing the
 * dialog runs registered child cleanups, empties the cache and unsubscribes.
 */
namespace Ixrerio.UI.EWD {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Core.Data;
    using Core.Sys;
    using Core.MP;
    using Core.UI;
    using Telerik.Windows.Controls;
    using Ixrerio.MP.EWD;
    using Ixrerio.MP.EWD.Presenter.Macro;
    using Ixrerio.UI.WizardPrefs;

    public partial class MacroDialogView : MacroDialogViewWrapper {
        /// <summary>
        /// Signature for cleanup callbacks that take no arguments and return nothing.
        /// </summary>
        public delegate void CleanUpEventHandler();

        /// <summary>
        /// Collects cleanup methods of child views; in this class only the line-items view
        /// registers one. It is invoked once when the dialog closes and then set to null.
        /// </summary>
        private event CleanUpEventHandler CleanUpEvent;

        /// <summary>
        /// Built option controls keyed by option type, so returning to a type shows the same
        /// control with its current edits instead of a new one refilled from the document.
        /// </summary>
        private Dictionary<MacroOptionType, Control> _viewCache;

        public MacroDialogView()
        {
            InitializeComponent();

            _viewCache = new Dictionary<MacroOptionType, Control>();

            // Passing true for handledEventsToo makes ListBoxDoubleClicked run even when a list
            // item has already marked the mouse-down as handled; a plain subscription would miss
            // those clicks.
            _lbMacroSelections.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ListBoxDoubleClicked), true);

            Closed += CleanUpView;

            // Limits the description text box to 60 characters.
            _txtDescription.MaxLength = 60;
        }

        private void CleanUpView(object sender, EventArgs eventArgs)
        {
            // Unsubscribing first means a later Closed raise won't run the cleanup a second time.
            Closed -= CleanUpView;

            if (CleanUpEvent != null)
            {
                // Child cleanups run before the cache is cleared, while the views they belong to
                // are still referenced.
                CleanUpEvent();
            }

            _viewCache.Clear();

            CleanUpEvent = null;

            // The warning handler was attached only when _presenter was set, so this check mirrors
            // OnInitialize.
            if (_presenter != null)
            {
                _presenter.ShowWarning -= ShowWarning;
            }
        }

        /// <summary>
        /// When no option is selected, nothing happens and the current content stays in place.
        /// </summary>
        private void SetPageContent()
        {
            var macroDoc = _presenter.MacroDoc;

            if (_presenter.SelectedMacroOption != null)
            {
                var type = _presenter.SelectedMacroOption.Type;

                Control viewControl;

                // A cache hit skips Initialize and SetFields, so the user's unsaved edits in that
                // control survive switching between options.
                if (_viewCache.TryGetValue(type, out viewControl))
                {
                    _contentControl.Content = viewControl;
                    return;
                }

                switch (type)
                {
                    // The line-items view is not filled from the document here; it is the only
                    // view that adds a handler to CleanUpEvent.
                    case MacroOptionType.LineItems:
                        var itemsView = new MacroItemView();
                        itemsView.Initialize(_presenter.MacroItemPresenter);
                        _contentControl.Content = itemsView;

                         CleanUpEvent += itemsView.CleanUpView;
                        break;
                    case MacroOptionType.Electrical:
                        var electricalView    = new Sketch.UI.Settings.SketchElectricalOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        electricalView.Initialize(_presenter.ElectricalPresenter);

                        // Fields are copied from the document only when it holds this section;
                        // otherwise the control keeps its own initial values. The same pattern
                        // applies to each case below.
                        if (macroDoc.HasElectrical)
                        {
                            electricalView.SetFields(macroDoc.ElectricalOpts);
                        }

                        _contentControl.Content = electricalView;
                        break;
                    case MacroOptionType.Plumbing:
                        var plumbingView    = new Sketch.UI.Settings.SketchPlumbingOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        plumbingView.Initialize(_presenter.PlumbingPresenter);

                        if (macroDoc.HasPlumbing)
                        {
                            plumbingView.SetFields(macroDoc.PlumbingOpts);
                        }

                        _contentControl.Content = plumbingView;
                        break;
                    case MacroOptionType.Insulation:
                        var insulationView = new Sketch.UI.Settings.SketchInsulationOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        insulationView.Initialize(_presenter.InsulationPresenter);

                        if (macroDoc.HasInsulation)
                        {
                            insulationView.SetFields(macroDoc.InsulationOpts);
                        }

                        _contentControl.Content = insulationView;
                        break;
                    case MacroOptionType.HVAC:
                        // For the Remodelers product no HVAC control is built, and the content
                        // area is left as it was.
                        if (BuildType.Product != BuildProductEnum.Remodelers)
                        {
                            var hvacView    = new Sketch.UI.Settings.SketchHVACOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                            hvacView.Initialize(_presenter.HVACPresenter);

                            if (macroDoc.HasHVAC)
                            {
                                hvacView.SetFields(macroDoc.HVACOpts);
                            }

                            _contentControl.Content = hvacView;
                        }

                        break;
                    case MacroOptionType.ConstructionWall:
                        var wallView    = new Sketch.UI.Settings.SketchWallOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        wallView.Initialize(_presenter.WallPresenter);

                        if (macroDoc.HasWallConstruction)
                        {
                            wallView.SetFields(macroDoc.WallConstructionOpts);
                        }

                        _contentControl.Content = wallView;
                        break;
                    case MacroOptionType.ConstructionFooting:
                        var footingView = new Sketch.UI.Settings.SketchFootingOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        footingView.Initialize(_presenter.FootingPresenter);

                        if (macroDoc.HasFootingConstruction)
                        {
                            footingView.SetFields(macroDoc.FootingConstructionOpts);
                        }

                        _contentControl.Content = footingView;
                        break;
                    case MacroOptionType.ConstructionFloor:
                        var flooringView = new Sketch.UI.Settings.SketchFlooringOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        flooringView.Initialize(_presenter.FlooringPresenter);

                        if (macroDoc.HasFloorConstruction)
                        {
                            flooringView.SetFields(macroDoc.FloorConstructionOpts);
                        }

                        _contentControl.Content = flooringView;
                        break;
                    case MacroOptionType.ConstructionRoof:
                        var roofView = new Sketch.UI.Settings.SketchRoofOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        roofView.Initialize(_presenter.RoofPresenter);

                        if (macroDoc.HasRoofConstruction)
                        {
                            roofView.SetFields(macroDoc.RoofConstructionOpts);
                        }

                        _contentControl.Content = roofView;
                        break;
                    case MacroOptionType.ConstructionRoofWall:
                        var roofWallView = new Sketch.UI.Settings.SketchRoofWallOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        roofWallView.Initialize(_presenter.RoofWallPresenter);

                        if (macroDoc.HasRoofWallConstruction)
                        {
                            roofWallView.SetFields(macroDoc.RoofWallConstructionOpts);
                        }

                        _contentControl.Content = roofWallView;
                        break;
                    case MacroOptionType.ConstructionStaircase:
                        var staircaseView = new SketchStaircaseOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        staircaseView.Initialize(_presenter.StaircaePresenter);

                        if (macroDoc.HasStaircaseConstruction)
                        {
                            staircaseView.SetFields(macroDoc.StaircaseConstructionOpts);
                        }

                        _contentControl.Content = staircaseView;
                        break;
                    case MacroOptionType.ConstructionDeck:
                        // Same product rule as HVAC: Remodelers builds get no deck control and the
                        // content is unchanged.
                        if (BuildType.Product != BuildProductEnum.Remodelers)
                        {
                            var deckView = new Sketch.UI.Settings.SketchDeckOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                            deckView.Initialize(_presenter.DeckPresenter);

                            if (macroDoc.HasDeckConstruction)
                            {
                                deckView.SetFields(macroDoc.DeckConstructionOpts);
                            }

                            _contentControl.Content = deckView;
                        }

                        break;
                    case MacroOptionType.ConstructionFencing:
                        var fenceView = new Sketch.UI.Settings.SketchFenceOptsCtrl { ReadOnly = _presenter.IsReadOnly };

                        fenceView.Initialize(_presenter.FencePresenter);

                        if (macroDoc.HasFenceConstruction)
                        {
                            fenceView.SetFields(macroDoc.FenceConstructionOpts);
                        }

                        _contentControl.Content = fenceView;
                        break;
                    // Unlisted option types change nothing in the content area.
                    default:
                        break;
                }

                // The control now in the content area is cached under the selected type. Content
                // that is not a Control is not cached, so it is looked at again on the next
                // selection.
                var control = _contentControl.Content as Control;

                if (control != null)
                {
                    _viewCache.Add(type, control);
                }
            }
        }

        /// <summary>
        /// The mask is configured before base.OnInitialize, and the warning subscription is made
        /// after it, so it only happens when _presenter is non-null at that point.
        /// </summary>
        protected override void OnInitialize([NotNull] MacroDialogPresenter presenter)
        {
            // Clearing first keeps dynamic mask characters from an earlier initialization from
            // adding up.
            _mtbCode.ClearDynamicMask();

            var myChar = _mtbCode.AddDynamicMaskChar(presenter.CodeCharMask, true);

            // The mask string is the digits 30 followed by the character returned from
            // AddDynamicMaskChar for the presenter's CodeCharMask.
            _mtbCode.CustomMask = string.Format("{0}{1}", 30, myChar);

            base.OnInitialize(presenter);

            if (_presenter != null)
            {
                _presenter.ShowWarning += ShowWarning;
            }
        }

        /// <summary>
        /// Shows the presenter's warning text in a warning box owned by this dialog; the callback
        /// is empty, so the user's response is ignored.
        /// </summary>
        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(this, warning, (result, model) => { });
        }

        /// <summary>
        /// Every selection change either restores a cached view or builds a new one through
        /// SetPageContent.
        /// </summary>
        private void ListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetPageContent();
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            // Clicking a row's checkbox also selects that row. It sets SelectedItem to the
            // checkbox's data context, which raises a selection change and so updates the content
            // area.
            _lbMacroSelections.SelectedItem = ((CheckBox)e.OriginalSource).DataContext;
        }

        private void ListBoxDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double-click; single presses fall through
            // and do nothing here.
            if (e.ClickCount == 2)
            {
                // Walks up from the clicked element to its enclosing list item; clicks outside any
                // item give null and are ignored.
                var item = ((FrameworkElement)e.OriginalSource).ParentOfType<RadListBoxItem>();

                if (item == null)
                {
                    return;
                }

                var controller = item.DataContext as MacroOptionCheckBoxController;

                if (controller == null)
                {
                    return;
                }

                // Read-only dialogs ignore the toggle, so a double-click there only selects the
                // row.
                if (!_presenter.IsReadOnly)
                {
                    controller.IsChecked = !controller.IsChecked;
                }
            }
        }
    }
}
