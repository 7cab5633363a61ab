/*
 * Builds the Views part of the preferences menu, with one row per perspective, and switches
 * perspective when a row is tapped. The row matching SketchViewPerspectiveModel.CurrentPerspective
 * is marked Selected. The symbol rows appear only when the behavior was built with showSymbols. A
 * tap sets the new perspective on the model, which notifies the listening fragment, and then
 * refreshes the menu so the selection moves.
 */
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.UI.Logic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public class ViewBehavior : IViewBehavior
    {
        WorkspaceController _controller;
        SketchViewPerspectiveModel _viewPerspective;
        IPreferencesView _preferencesView;
        bool _showSymbols;

        public ViewBehavior(WorkspaceController controller, SketchViewPerspectiveModel sketchViewPerspective,
                            IPreferencesView preferencesView, bool showSymbols)
        {
            _viewPerspective = sketchViewPerspective;
            _controller = controller;
            _preferencesView = preferencesView;
            _showSymbols = showSymbols;
        }


        public List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem)
        {
            List<ISketchDropDownMenuData> items = new List<ISketchDropDownMenuData>();

            items.Add(new HeaderItemData { Text = RS.VIEWS });
            // At most one row is Selected; if the current perspective is a symbol view while
            // symbols are hidden, no row is selected.
            items.Add(CreateViewItem(Perspective.Perspective2d, RS.SKETCH_VIEW_2D, _viewPerspective.CurrentPerspective == Perspective.Perspective2d));
            items.Add(CreateViewItem(Perspective.Perspective3d, RS.SKETCH_VIEW_3D, _viewPerspective.CurrentPerspective == Perspective.Perspective3d));

            ViewItemData carpetItemData = CreateViewItem(Perspective.PerspectiveCarpet, RS.SKETCH_VIEW_CARPET, _viewPerspective.CurrentPerspective == Perspective.PerspectiveCarpet);
            // The carpet row is enabled only while the controller considers common-area creation a
            // valid message.
            carpetItemData.Enabled = _controller.IsMessageValid(MESSAGE_ID.COMMON_AREA_CREATION);
            items.Add(carpetItemData);

            items.Add(CreateViewItem(Perspective.PerspectiveAnnotations, RS.ANNOTATION, _viewPerspective.CurrentPerspective == Perspective.PerspectiveAnnotations));

            // Example: with showSymbols false the list is header, 2D, 3D, Carpet and Annotations,
            // five rows; with it true, Home and Roads follow, and Roads carries a divider.
            if (_showSymbols)
            {
                items.Add(CreateViewItem(Perspective.PerspectiveHomeSymbols, RS.LBL_HOME, _viewPerspective.CurrentPerspective == Perspective.PerspectiveHomeSymbols));

                ViewItemData roadSymbols = CreateViewItem(Perspective.PerspectiveRoadSymbols, RS.LBL_ROADS, _viewPerspective.CurrentPerspective == Perspective.PerspectiveRoadSymbols);
                roadSymbols.ShowDividerSeparator = true;
                items.Add(roadSymbols);
            }
            return items;
        }

        public void OnItemClicked(ViewItemData viewItem)
        {
            // Setting the property, rather than the field, is what triggers OnPerspectiveChanged
            // on the current fragment.
            _viewPerspective.CurrentPerspective = viewItem.Perspective;
            _preferencesView?.RefreshList();
        }

        private ViewItemData CreateViewItem(Perspective perspective, string text, bool selected)
        {
            return new ViewItemData { Text = text, Perspective = perspective, Selected = selected };
        }
    }
}
