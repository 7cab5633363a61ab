/*
 * Builds the Options part of the sketch preferences menu and carries out clicks on its rows. Each
 * toggle row reads its on/off state from WorkspaceController.IsModeOn when the list is built, and
 * some rows are enabled only in certain view perspectives. A click sends the matching sketch
 * message to the controller, then saves the resulting mode through SketchPreferenceModel, then
 * asks the view to redraw the list. The measurement rounding spinner works differently: the choice
 * is stored in UserPreferences and pushed to the controller as a rounding message with the chosen
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.UI.Logic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using RS = Shared.Res.RS;
using SketchRS = Sketch.Data.Res.RS;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public class OptionsBehavior : IOptionsBehavior
    {
        WorkspaceController _controller;
        UserPreferences _userPreferences;

        /// <summary>
        /// Consulted only to decide which rows are enabled for the current perspective.
        /// </summary>
        SketchViewPerspectiveModel _viewPerspective;

        IPreferencesView _preferenceView;

        /// <summary>
        /// Saves toggle states; it must be updated after the controller has handled a message,
        /// because it reads the new mode back from the controller.
        /// </summary>
        SketchPreferenceModel _preferences;

        public OptionsBehavior(WorkspaceController controller,
            UserPreferences userPreferences,
            SketchPreferenceModel preferences,
            SketchViewPerspectiveModel viewPerspective,
            IPreferencesView preferencesView)
        {
            _controller = controller;
            _preferenceView = preferencesView;
            _userPreferences = userPreferences;
            _preferences = preferences;
            _viewPerspective = viewPerspective;
        }

        public List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem)
        {
            // The order of this initializer is the row order shown. Each row captures its state at
            // build time, so the list has to be rebuilt after any change.
            List<ISketchDropDownMenuData> items = new List<ISketchDropDownMenuData>
            {
                new HeaderItemData { Text = RS.LBL_OPTIONS },
                CreateOptionItem(SketchRS.LABELS, MESSAGE_ID.SKE_SHOW_OBJECT_LABELS),
                CreateOptionItem(SketchRS.MEASUREMENT_LOCKS, MESSAGE_ID.LOCK_MEASUREMENTS),
                CreateOptionItem(SketchRS.MEASUREMENTS, MESSAGE_ID.SKE_SHOW_MSR),
                CreateMeasurementOption(SketchRS.MEASUREMENT_ROUNDING, GetRoundingOptions(), GetSelectedDisplay()),
                CreateOptionItem(SketchRS.ROOF_ANNOTATIONS, MESSAGE_ID.SKE_SHOW_ROOF_ANNOTATION, IsRoofAnnotationPreferenceEnabled()),

                //Selective View
                CreateDualOptionItem(SketchRS.SELECTIVE_VIEW_ROOFS, MESSAGE_ID.SKE_SELECTIVE_VIEW_ROOFS_SHOW, MESSAGE_ID.SKE_SELECTIVE_VIEW_ROOFS_OUTLINE),
                CreateDualOptionItem(SketchRS.SELECTIVE_VIEW_ROOMS, MESSAGE_ID.SKE_SELECTIVE_VIEW_ROOMS_SHOW, MESSAGE_ID.SKE_SELECTIVE_VIEW_ROOMS_OUTLINE),
                CreateDualOptionItem(SketchRS.SELECTIVE_VIEW_EXTERIORSURFACES, MESSAGE_ID.SKE_SELECTIVE_VIEW_EXTERIORSURFACES_SHOW, MESSAGE_ID.SKE_SELECTIVE_VIEW_EXTERIORSURFACES_OUTLINE),
                CreateDualOptionItem(SketchRS.SELECTIVE_VIEW_AREAS, MESSAGE_ID.SKE_SELECTIVE_VIEW_AREAS_SHOW, MESSAGE_ID.SKE_SELECTIVE_VIEW_AREAS_OUTLINE),

                //on off
                CreateOptionItem(SketchRS.BEARING_WALLS, MESSAGE_ID.MsgShowBearingWall),
                CreateOptionItem(SketchRS.FOOTINGS, MESSAGE_ID.SKE_SHOW_FOOTINGS),
                CreateOptionItem(SketchRS.VIEW_BTN_TEXT_FRAMING, MESSAGE_ID.SKE_SHOW_FRAMING),

                CreateOptionItem(SketchRS.VIEW_BTN_TEXT_GRID, MESSAGE_ID.SKE_SHOW_GRID),
                CreateOptionItem(SketchRS.VIEW_BTN_TEXT_OUTLINE, MESSAGE_ID.SET_VIEW_DETAIL_TYPE_WIREFRAME),
                CreateOptionItem(SketchRS.ROOMS_BELOW_STAIRS, MESSAGE_ID.ROOMS_BELOW_STAIRS),
                CreateOptionItem(SketchRS.CEILING_SURFACE, MESSAGE_ID.SKE_CEILING_SURFACES, IsCeilingSurfacePreferenceEnabled()),
                CreateOptionItem(SketchRS._3D_GRID, MESSAGE_ID.SKE_SHOW_GRID_3D, IsGrid3DPreferenceEnabled())
            };

            return items;
        }

        public void OnItemClicked(OptionItemData viewItem)
        {
            // The controller must handle the message first so that
            // UpdatePreferenceForSketchMessage reads the toggled mode rather than the old one.
            _controller.SendSketchMessage(viewItem.Message);
            _preferences.UpdatePreferenceForSketchMessage(_controller, viewItem.Message);
            _preferenceView?.RefreshList();
        }

        public void OnItemClicked(DualMessageOptionItemData viewItem)
        {
            // A dual row is on when its on-message mode is active. Tapping it while on sends the
            // off message (for example outline), and tapping it while off sends the on message.
            if (viewItem.PreferenceOn)
            {
                _controller.SendSketchMessage(viewItem.OffMessage);
            }
            else
            {
                _controller.SendSketchMessage(viewItem.Message);
            }
            // Saving is keyed by the on message whichever message was sent.
            _preferences.UpdatePreferenceForSketchMessage(_controller, viewItem.Message);
            _preferenceView?.RefreshList();
        }

        public void UpdateSpinnerOption(SpinnerItemData spinnerOption)
        {
            SetMeasurementRounding(spinnerOption.SelectedOption);
        }

        //------------------------------------------------------------------------------------------------
        private OptionItemData CreateOptionItem(string label, MESSAGE_ID message, bool enabled = true)
        {
            // PreferenceOn mirrors the controller's current mode for this message.
            return new OptionItemData { Text = label, Message = message, PreferenceOn = _controller.IsModeOn(message), Enabled = enabled };
        }

        private DualMessageOptionItemData CreateDualOptionItem(string label, MESSAGE_ID onMessage, MESSAGE_ID offMessage, bool enabled = true)
        {
            return new DualMessageOptionItemData { Text = label, Message = onMessage, OffMessage = offMessage, PreferenceOn = _controller.IsModeOn(onMessage), Enabled = enabled };
        }

        private SpinnerItemData CreateMeasurementOption(string label, List<string> options, string selectedOption)
        {
            return new SpinnerItemData { Text = label, SelectedOption = selectedOption, Options = options };
        }

        private bool IsRoofAnnotationPreferenceEnabled()
        {
            // Roof annotations are unavailable in 3D. In other perspectives they need a roof on
            // the current level and the roof-ceiling render mode switched on.
            if (_viewPerspective.CurrentPerspective == Perspective.Perspective3d)
            {
                return false;
            }

            return _controller.GetCurrentLevel().HasRoof() && _controller.IsModeOn(MESSAGE_ID.RENDER_ROOF_CEILINGS);
        }

        private bool IsCeilingSurfacePreferenceEnabled()
        {
            // Ceiling surfaces, like the 3D grid below, can only be changed in the 3D perspective.
            return _viewPerspective.CurrentPerspective == Perspective.Perspective3d;
        }

        private bool IsGrid3DPreferenceEnabled()
        {
            return _viewPerspective.CurrentPerspective == Perspective.Perspective3d;
        }

        private List<string> GetRoundingOptions()
        {
            // Returns only the display strings; SetMeasurementRounding later maps a chosen string
            // back to its value by text.
            return _userPreferences.GetMeasurementRoundingOpts(_controller.IsMetric, false)
               .Select(option => option.Display)
               .ToList();
        }

        private string GetSelectedDisplay()
        {
            // CompareTo == 0 picks the option equal to the stored rounding. DefaultIfEmpty makes
            // the result an empty string rather than null when nothing matches.
            return _userPreferences.GetMeasurementRoundingOpts(_controller.IsMetric, false)
                .Where(option => option.Value.CompareTo(_userPreferences.MsrRounding) == 0)
                .Select(option => option.Display)
                .DefaultIfEmpty(string.Empty)
                .FirstOrDefault();
        }

        private void SetMeasurementRounding(string selectedRoundingOption)
        {
            // Matches by display text. A string with no match changes nothing, and if several
            // options share a text, each match is applied in turn and the last one wins.
            foreach (RoundingOpt option in _userPreferences.GetMeasurementRoundingOpts(_controller.IsMetric, false))
            {
                if (selectedRoundingOption.Equals(option.Display))
                {
                    List<object> data = new List<object>() { option.Value };
                    _userPreferences.MsrRounding = option.Value;
                    // The value is sent wrapped in a list. Measurements are then reset and the UI
                    // invalidated so they are recalculated and redrawn with the new rounding.
                    _controller.SendSketchMessage(MESSAGE_ID.SKE_MEASUREMENT_ROUNDING, data);
                    _controller.ResetMeasurements();
                    _controller.SendUINotification(UINotification.INVALIDATE);
                }
            }
        }
    }
}
