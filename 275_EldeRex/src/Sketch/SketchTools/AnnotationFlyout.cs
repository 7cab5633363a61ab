/*
 * Builds the annotation tool flyout: five drawing categories, each holding five colour tools that
 * share one callback. Tapping a tool runs DoSketchAction, which sends a sketch message carrying
 * the ARGB colour and the line width, marks the category colour, and records the colour resource
 * id. SaveState and RestoreState carry that id through a Bundle, and the restore reapplies it
 * later through Post. When the user switches categories, the tool at the same index is selected,
 * so the colour carries over.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Shared.Logging.AnalyticsLogging;
using Sketch.Interface;
using System;
using System.Collections.Generic;
using EldeRex.AndroidShared.Controls.Flyout;
using CategoryButton = EldeRex.AndroidShared.Controls.Flyout.CategoryButton;

namespace EldeRex.Sketch.SketchTools
{
    public class AnnotationFlyout : SketchFlyout
    {
        private const string CurrentColorIdKey = "CurrentColorId";
        /// <summary>
        /// Sentinel meaning no tool has run yet; RestoreState skips reapplying a colour when it
        /// reads this value.
        /// </summary>
        private const int NoColor = -1;

        /// <summary>
        /// Holds an Android colour resource id, not an ARGB value. Only DoSketchAction and
        /// RestoreState set it.
        /// </summary>
        private int _currentColorId = NoColor;

        /// <summary>
        /// Sent as the second item of every annotation message. It starts at 0, so the first tool
        /// tap sends width 0 and only then becomes 3; later taps send 3 unless the public setter
        /// changes it.
        /// </summary>
        public int AnnoWidth { get; set; }

        public AnnotationFlyout(Context context) : base(context)
        {
        }

        public AnnotationFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AnnotationFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override void SaveState(Bundle outState)
        {
            base.SaveState(outState);
            // Stores the resource id after the base class has written its own state, under a key
            // local to this class.
            outState.PutInt(CurrentColorIdKey, _currentColorId);
        }

        public override void RestoreState(Bundle inState)
        {
            base.RestoreState(inState);
            if (inState != null)
            {
                // Restoring this earlier than the category creation causes the UI to appear wrong.
                _currentColorId = inState.GetInt(CurrentColorIdKey);
                // Only a real resource id is reapplied; the sentinel means nothing had been chosen
                // before the state was saved.
                if (_currentColorId != NoColor)
                {
                    // Post queues the call on the view's message queue. The lambda reads the field
                    // when it runs, so a DoSketchAction before then changes which colour gets
                    // applied.
                    Post(() => SetActiveCategoryColor(_currentColorId));
                }
            }
        }

        /// <summary>
        /// List order sets category order. Every category gets its tools from AddAnnotationCategory
        /// in the same colour order, which HandleActiveCategoryChanged relies on.
        /// </summary>
        protected override List<CategoryButton> GetCategoryButtons()
        {
            var annotationList = new List<CategoryButton>();

            var freeFormCategory = new CategoryButton(Context);
            AddAnnotationCategory(freeFormCategory, MESSAGE_ID.SKE_FREE_FORM, Resources.GetString(Resource.String.sketch_tool_freeform_desc), Resource.Drawable.sketch_icn_freeform);
            // The accessibility description is set by resource id on the button itself;
            // AddAnnotationCategory does not set it.
            freeFormCategory.ContentDescriptionId = Resource.String.sketch_tool_freeform_desc;

            var arrowCategory = new CategoryButton(Context);
            AddAnnotationCategory(arrowCategory, MESSAGE_ID.SKE_ARROW, Resources.GetString(Resource.String.sketch_tool_arrow_desc), Resource.Drawable.sketch_icn_arrow);
            arrowCategory.ContentDescriptionId = Resource.String.sketch_tool_arrow_desc;

            var textCategory = new CategoryButton(Context);
            AddAnnotationCategory(textCategory, MESSAGE_ID.SKE_TEXT, Resources.GetString(Resource.String.sketch_tool_annotation_text_desc), Resource.Drawable.sketch_icn_annotate_text);
            textCategory.ContentDescriptionId = Resource.String.sketch_tool_annotation_text_desc;

            var rectangleCategory = new CategoryButton(Context);
            AddAnnotationCategory(rectangleCategory, MESSAGE_ID.SKE_RECT, Resources.GetString(Resource.String.sketch_tool_rectangle_desc), Resource.Drawable.sketch_icn_rectangle);
            rectangleCategory.ContentDescriptionId = Resource.String.sketch_tool_rectangle_desc;

            var ellipseCategory = new CategoryButton(Context);
            AddAnnotationCategory(ellipseCategory, MESSAGE_ID.SKE_ELLIPSE, Resources.GetString(Resource.String.sketch_tool_ellipse_desc), Resource.Drawable.sketch_icn_ellipse);
            ellipseCategory.ContentDescriptionId = Resource.String.sketch_tool_ellipse_desc;

            annotationList.Add(freeFormCategory);
            annotationList.Add(arrowCategory);
            annotationList.Add(textCategory);
            annotationList.Add(rectangleCategory);
            annotationList.Add(ellipseCategory);

            return annotationList;
        }

        /// <summary>
        /// Adds black, blue, green, orange and red tools in that fixed order (indexes 0 to 4). All
        /// five share this category's message and image and call DoSketchAction when performed.
        /// </summary>
        private void AddAnnotationCategory(CategoryButton category, MESSAGE_ID sketchMessage, string categoryContentDescription, int categoryImageId)
        {
            category.AddToolToCategory(new AnnotationTool(Resources.GetString(Resource.String.sketch_tool_color_black_desc), sketchMessage, categoryImageId, Android.Resource.Color.Black, DoSketchAction));
            category.AddToolToCategory(new AnnotationTool(Resources.GetString(Resource.String.sketch_tool_color_blue_desc), sketchMessage, categoryImageId, Resource.Color.sketch_blue, DoSketchAction));
            category.AddToolToCategory(new AnnotationTool(Resources.GetString(Resource.String.sketch_tool_color_green_desc), sketchMessage, categoryImageId, Resource.Color.sketch_green, DoSketchAction));
            category.AddToolToCategory(new AnnotationTool(Resources.GetString(Resource.String.sketch_tool_color_orange_desc), sketchMessage, categoryImageId, Resource.Color.sketch_orange, DoSketchAction));
            var redTool = new AnnotationTool(Resources.GetString(Resource.String.sketch_tool_color_red_desc), sketchMessage, categoryImageId, Resource.Color.sketch_red, DoSketchAction);
            category.AddToolToCategory(redTool);

            // A freshly built category starts on red, the last tool at index 4.
            category.CurrentTool = redTool;
        }

        /// <summary>
        /// The phone layout contains anno_toolbar; when that lookup returns null, the tablet id is
        /// tried instead, and isPhone records which layout was found.
        /// </summary>
        protected override FlyoutMenu.IFlyoutToolsViewer InitFlyoutToolsViewer()
        {
            var toolbar = FindViewById<RecyclerView>(Resource.Id.anno_toolbar);
            bool isPhone;
            if (toolbar != null)
            {
                isPhone = true;
            }
            else
            {
                toolbar = FindViewById<RecyclerView>(Resource.Id.anno_toolbar_tablet);
                isPhone = false;
            }

            return new SketchToolbar(toolbar, this, isPhone, Resource.Id.anno_tool_text_view)
                {
                    ClipToPadding = false
                };
        }

        protected override void LogToolSelected(SketchToolData toolData)
        {
            // Tags the log with the annotations perspective; AnnotationTool.LogSelected logs only
            // for that perspective.
            toolData.LogSelected(SelectionMenus.Preferences.Perspective.PerspectiveAnnotations);
        }

        /// <summary>
        /// Selects the tool at the same index in the new category. For example, green (index 2)
        /// current in the arrow category makes the text category's index-2 tool, also green,
        /// current. This matches colours only because every category lists its colours in the same
        /// order.
        /// </summary>
        protected override void HandleActiveCategoryChanged(CategoryButton previousCategory, CategoryButton activeCategory)
        {
            // if sketch tool categories are being switched between, try to select the same tool;
            // this is useful when switching back and forth between the two tool-heavy annotation types
            if (previousCategory?.CurrentTool != null && activeCategory != null)
            {
                var previousToolIndex = previousCategory.CategoryTools.IndexOf(previousCategory.CurrentTool);
                activeCategory.CurrentTool = activeCategory.CategoryTools[previousToolIndex];
            }
        }

        private void DoSketchAction(MESSAGE_ID message, int color)
        {
            // ContextCompat.GetColor resolves the resource id to a colour int, and ToArgb turns
            // the wrapped Color back into an int. The payload is [argb, AnnoWidth].
            SendSketchMessage(message, new List<object> { new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, color)).ToArgb(), AnnoWidth });
            // The category is marked with the resource id, not the ARGB value, so it matches what
            // SaveState stores.
            SetActiveCategoryColor(color);
            _currentColorId = color;
            // The width defaults only after the message is sent, so the first message carries the
            // old value of 0.
            if (AnnoWidth == 0)
            {
                AnnoWidth = 3;
            }
        }
    }
}
