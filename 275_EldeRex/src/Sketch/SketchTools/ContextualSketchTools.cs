/*
 * A tool bar that shows the actions available for the current sketch selection and runs them when
 * tapped. Initialize inflates the layout into this view, routes every button's click to OnClick
 * and builds the two slide animations for the external DoneButton. OnSketchSelectionChanged
 * decides each button's visibility from the workspace controller, then calls Show or Hide
 * depending on whether any button is still visible. OnClick either sends a controller message or
 * calls a callback that the owner assigns. Show and Hide fade the bar and slide DoneButton, moving
 * its layout anchor between the bar's top and the parent's bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.Items;
using EldeRex.Items.Inventory;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Sketch.Interface;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Sketch.UI.Logic;
using Sketch.Busi;
using Shared.Res;
using Sketch.Busi.Data;
using Sketch.Data.Res;
using Shared.Project.ItemEntry;
using TID = Sketch.Busi.TypeID;
using MID = Sketch.Interface.MESSAGE_ID;
using View = Android.Views.View;
using RS = Sketch.Data.Res.RS;
using RC = Shared.Res.RC;

namespace EldeRex.Sketch.SketchTools
{
    public class ContextualSketchTools : RelativeLayout, View.IOnClickListener, IOnSketchSelectionChangedListener, Animation.IAnimationListener
    {
        /// <summary>
        /// Duration in milliseconds, shared by the fade-in, the fade-out and both DoneButton
        /// slides, so they stay in step.
        /// </summary>
        private const int AnimationDuration = 250;

        /// <summary>
        /// Moves DoneButton up by the translation distance; when it ends, OnAnimationEnd anchors
        /// the button above this bar so its laid-out position matches where the animation stopped.
        /// </summary>
        private TranslateAnimation _slideUpAnimation;
        /// <summary>
        /// Starts DoneButton raised by the translation distance and ends at its laid-out place;
        /// Hide runs it right after anchoring the button to the parent bottom, so the button
        /// appears to drop.
        /// </summary>
        private TranslateAnimation _slideDownAnimation;

        /// <summary>
        /// Called after a copy, once the bar has been hidden.
        /// </summary>
        public Action SelectionsChanged { get; set; }

        /// <summary>
        /// All three constructors call Initialize, so the view works when built from code and when
        /// inflated from XML.
        /// </summary>
        public ContextualSketchTools(Context context) : base(context) => Initialize();
        public ContextualSketchTools(Context context, IAttributeSet attrs) : base(context, attrs) => Initialize();
        public ContextualSketchTools(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Initialize();

        /// <summary>
        /// Called with the selected WallOpening's Width when Adjust Opening is tapped on a wall
        /// opening, after an undo point is added and the measurement edit has started.
        /// </summary>
        public Action<double> ShowMeasurementPicker { get; set; }

        /// <summary>
        /// Called by the Generate Rooms button, which is visible only when every selected object is
        /// a Roof2.
        /// </summary>
        public Action ShowGenerateRooms { get; set; }

        /// <summary>
        /// Called after the elevation view message is sent, and only while the ElevationViewStack
        /// feature is on.
        /// </summary>
        public Action UpdateForElevationView { get; set; }

        /// <summary>
        /// Assigned by the owner. Show and Hide skip it when null, and the slide-up only starts on
        /// a non-null button, so OnAnimationEnd only runs after it has been set.
        /// </summary>
        public View DoneButton { get; set; }

        private void Initialize()
        {
            var inflater = (LayoutInflater)this.Context.GetSystemService(Context.LayoutInflaterService);
            // attachToRoot is true, so the inflated views become children of this layout, and the
            // FindViewById calls below and in the other methods search them.
            inflater.Inflate(Resource.Layout.ContextualSketchTools, this, true);
            // View.Elevation exists only from API level 21, so older devices keep the default.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                this.Elevation = Resources.GetDimension(Resource.Dimension.general_elevation);
            }

            // Every button that should react to taps must be listed here.
            InitButton(Resource.Id.buttonProperties);
            InitButton(Resource.Id.buttonEditValue);
            InitButton(Resource.Id.buttonCopy);
            InitButton(Resource.Id.buttonIncreasbrimeRelObject);
            InitButton(Resource.Id.buttonDecreasbrimeRelObject);
            InitButton(Resource.Id.buttonPerimeterToOK);
            InitButton(Resource.Id.buttonHorizontalCenter);
            InitButton(Resource.Id.buttonVerticalCenter);
            InitButton(Resource.Id.pasteButton);
            InitButton(Resource.Id.buttonAdjustOpening);
            InitButton(Resource.Id.buttonGenerateRooms);
            InitButton(Resource.Id.buttonDelete);
            InitButton(Resource.Id.buttonElevationView);

            // The elevation button still gets the click listener; while the feature is off it is
            // Gone, and OnClick checks the flag again as well.
            var elevationButton = FindViewById<XactLabeledImage>(Resource.Id.buttonElevationView);
            if (!global::Sketch.Interface.CoolNewFeatures.IsOn(global::Sketch.Interface.CoolNewFeature.ElevationViewStack))
            {
                elevationButton.Visibility = ViewStates.Gone;
            }

            // One distance drives both slides, so the slide down returns DoneButton exactly as far
            // as the slide up raised it.
            var distanceToTranslate = this.Resources.GetDimension(Resource.Dimension.contextual_sketch_tools_translation);
            InitAnimations(distanceToTranslate);
        }

        /// <summary>
        /// The id must be in the inflated layout; if it is not, FindViewById returns null and the
        /// SetOnClickListener call throws.
        /// </summary>
        private void InitButton(int imageViewResource)
        {
            FindViewById<XactLabeledImage>(imageViewResource).SetOnClickListener(this);
        }

        private void InitAnimations(float distanceToTranslate)
        {
            // The arguments are fromX, toX, fromY, toY, all in absolute pixels; only Y changes,
            // from 0 to -distance. For example, with a distance of 56 px the button finishes 56 px
            // higher.
            _slideUpAnimation = new TranslateAnimation(Dimension.Absolute, 0f, Dimension.Absolute, 0f, Dimension.Absolute, 0f, Dimension.Absolute, -distanceToTranslate)
            {
                Duration = AnimationDuration,
                FillBefore = true,
            };
            _slideUpAnimation.SetAnimationListener(this);

            // Y runs from -distance to 0: the button starts where the slide up left it and ends at
            // its anchored place.
            _slideDownAnimation = new TranslateAnimation(Dimension.Absolute, 0f, Dimension.Absolute, 0f, Dimension.Absolute, -distanceToTranslate, Dimension.Absolute, 0f)
            {
                Duration = AnimationDuration,
                FillBefore = true,
            };
            _slideDownAnimation.SetAnimationListener(this);
        }

        /// <summary>
        /// Only the end of the slide up needs work; after the slide down, the layout Hide already
        /// set stays in place.
        /// </summary>
        public void OnAnimationEnd(Animation animation)
        {
            if (animation == _slideUpAnimation)
            {
                // LayoutParams here is RelativeLayout's nested class; if DoneButton's parent uses
                // another kind, the cast yields null and the button keeps its anchor.
                var layoutParams = DoneButton.LayoutParameters as LayoutParams;

                if (layoutParams != null)
                {
                    // New params are built so that rules set earlier, such as AlignParentBottom
                    // from Hide, are dropped; only the width, height, left margin and bottom
                    // margin carry over.
                    var newLayoutParams =
                        new LayoutParams(DoneButton.LayoutParameters.Width, DoneButton.LayoutParameters.Height);
                    newLayoutParams.AddRule(LayoutRules.Above, Resource.Id.contextualSketchToolsLayout);
                    newLayoutParams.LeftMargin = layoutParams.LeftMargin;
                    newLayoutParams.BottomMargin = layoutParams.BottomMargin;
                    DoneButton.LayoutParameters = newLayoutParams;
                    //Need to reset the animation so it doesn't jump around
                    DoneButton.ClearAnimation();
                }
            }
        }

        public void OnAnimationRepeat(Animation animation) { }
        public void OnAnimationStart(Animation animation) { }

        /// <summary>
        /// If the selection is empty on entry, the toolbar hides without running any action other
        /// than Paste. The selection is checked again at the end because actions such as delete
        /// can empty it.
        /// </summary>
        public void OnClick(View v)
        {
            // The controller is read fresh from the current project model on every click, not
            // cached.
            var controller = ModelManager.CurrentProjectModel.WorkspaceController;
            var sketchObjects = controller.GetSelectedObjs();
            // Paste is the one action allowed with no selection, because it works on the copied
            // items list. For example, tapping Copy with nothing selected only hides the bar.
            if ((sketchObjects == null || !sketchObjects.Any()) && v.Id != Resource.Id.pasteButton)
            {
                Hide();
                return;
            }
            switch (v.Id)
            {
                case Resource.Id.buttonProperties:
                    {
                        ShowProperties();
                        break;
                    }
                case Resource.Id.buttonEditValue:
                    {
                        // The sketch view is outside this layout, so it is looked up from
                        // RootView.
                        var textEditor = RootView.FindViewById<SketchRenderView>(Resource.Id.sketchView);
                        textEditor.ShowTextEditor();
                        break;
                    }
                case Resource.Id.buttonCopy:
                    {
                        controller.SendSketchMessage(MID.SKE_COPY);
                        Hide();
                        SelectionsChanged?.Invoke();
                        break;
                    }
                case Resource.Id.buttonIncreasbrimeRelObject:
                    {
                        controller.SendSketchMessage(MID.sknMsgINCREASE_OBJECT_VALUE);
                        break;
                    }
                case Resource.Id.buttonDecreasbrimeRelObject:
                    {
                        controller.SendSketchMessage(MID.sknMsgDECREASE_OBJECT_VALUE);
                        break;
                    }
                case Resource.Id.buttonHorizontalCenter:
                    {
                        controller.SendSketchMessage(MID.sknMsgCENTER_SELS_HORIZONTAL);
                        break;
                    }
                case Resource.Id.buttonVerticalCenter:
                    {
                        controller.SendSketchMessage(MID.sknMsgCENTER_SELS_VERTICAL);
                        break;
                    }
                case Resource.Id.buttonElevationView:
                    {
                        if (global::Sketch.Interface.CoolNewFeatures.IsOn(global::Sketch.Interface.CoolNewFeature.ElevationViewStack))
                        {
                            controller.SendSketchMessage(global::Sketch.Interface.MESSAGE_ID.SKE_ELEVATION_VIEW);
                            UpdateForElevationView?.Invoke();
                        }

                        break;
                    }
                case Resource.Id.buttonAdjustOpening:
                    {
                        var workspaceController = ModelManager.CurrentProjectModel.WorkspaceController;
                        // The check on entry ensures at least one object is selected, so index 0
                        // exists; only the first selected object is looked at.
                        var sel = workspaceController.GetSelectedObjs()[0];
                        // An OPENING that is not a WallOpening shows a toast asking for a wall and
                        // still sends the adjust message. A WallOpening that is not an OPENING
                        // instead opens the measurement picker with its width. An object of
                        // neither type only leads to the hide and rebuild below.
                        if (sel.IsA(TID.OPENING))
                        {
                            if (!sel.IsA(TID.WallOpening))
                            {
                                Toast.MakeText(Context, RC.GetStr("SKETCH_SELECT_WALL_TO_ADJUST"), ToastLength.Long).Show();
                            }
                            workspaceController.SendSketchMessage(MID.sknMsgOPENING_ADJUST);
                        }
                        else if (sel.IsA(TID.WallOpening))
                        {
                            // The undo point is added before the measurement edit starts, and the
                            // picker is shown last.
                            workspaceController.AddUndo();
                            workspaceController.CurrentEditOpStartEditMeasurement();
                            ShowMeasurementPicker?.Invoke(((WallOpening)sel).Width);
                        }

                        Hide();
                        workspaceController.SendUINotification(UINotification.REBUILD_EDIT_BAR);
                        break;
                    }
                case Resource.Id.buttonPerimeterToOK:
                    {
                        controller.SendSketchMessage(MID.sknMsgPERIMETER_TO_OK);
                        break;
                    }
                case Resource.Id.pasteButton:
                    {
                        // Both models come from the project's item factory; the entries model
                        // holds the CopiedItems and PastedItems lists that this case reads and
                        // refills.
                        var controllerEntriesModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel();
                        var controllerModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);

                        //Clear out the pasted items before performing a new paste.
                        controllerEntriesModel.PastedItems.Clear();

                        var itemResults = controllerModel.PasteCopiedItems(controllerEntriesModel.CopiedItems);

                        // The sequence is lazy and is read twice, by AddRange and by ToArray. For
                        // example, two results with ids {1,2} and {3} give 1, 2, 3, and the
                        // snackbar gets a count of 2 and those three ids.
                        var refIds = itemResults.SelectMany(result => result.RefIds);
                        controllerEntriesModel.PastedItems.AddRange(refIds);

                        // If the host is not an AppCompatActivity or no fragment has that tag, the
                        // null-conditional calls skip the inventory refresh.
                        var itemsInventoryFragment = (Context as AppCompatActivity)?.SupportFragmentManager
                            .FindFragmentByTag("ItemsInventoryFragment") as ItemsInventoryFragment;
                        itemsInventoryFragment?.RefreshItemsInventory();

                        // The coordinator is searched among this view's own children, not from the
                        // root.
                        var coordinator = FindViewById<CoordinatorLayout>(Resource.Id.coordinator_layout);
                        ItemUtil.ShowItemSnackbar(
                            ItemUtil.SnackbarMessageType.ItemPasted,
                            itemResults.Count,
                            refIds.ToArray(),
                            Context,
                            coordinator
                        );
                        break;
                    }
                case Resource.Id.buttonGenerateRooms:
                    {
                        ShowGenerateRooms?.Invoke();
                        break;
                    }
                case Resource.Id.buttonDelete:
                    {
                        // The selection clear message is sent before the delete message, and the
                        // toast follows both.
                        controller.SendSketchMessage(MID.sknMsgSELECTION_CLEAR);
                        controller.SendSketchMessage(MID.SKE_DELETE);
                        Toast.MakeText(Context, RS.MOBILE_COPY_PASTE, ToastLength.Short).Show();
                        break;
                    }
            }

            if (v.Id == Resource.Id.buttonAdjustOpening)
            {
                controller.SendSketchMessage(MID.sknMsgOPENING_ADJUST);
                controller.SendUINotification(UINotification.REBUILD_EDIT_BAR);
            }
            // The selection is read again, because some actions, such as delete, leave nothing
            // selected.
            sketchObjects = controller.GetSelectedObjs();
            if (sketchObjects == null || !sketchObjects.Any())
            {
                Hide();
            }
        }

        private void ShowProperties()
        {
            // Opens SketchPropertiesActivity with no extras.
            Intent intent = new Intent(this.Context, typeof(SketchPropertiesActivity));
            this.Context.StartActivity(intent);
        }

        /// <summary>
        /// Acts only while Visible, so a second call does nothing. Show acts only while Gone, so a
        /// bar set to Invisible is ignored by both.
        /// </summary>
        public void Hide()
        {
            if (Visibility == ViewStates.Visible)
            {
                // The view becomes Gone at once; the fade-out then plays as a visual effect on a
                // view that is already out of the layout.
                this.Visibility = ViewStates.Gone;
                var hide = AnimationUtils.LoadAnimation(Context, Resource.Animation.abc_fade_out);
                hide.Duration = AnimationDuration;
                StartAnimation(hide);
                if (DoneButton != null)
                {
                    var layoutParams = DoneButton.LayoutParameters as LayoutParams;

                    if (layoutParams != null)
                    {
                        var newLayoutParams =
                            new LayoutParams(DoneButton.LayoutParameters.Width, DoneButton.LayoutParameters.Height);
                        // Anchoring back to the parent bottom happens before the slide down, whose
                        // start offset of -distance puts the button back at the raised spot for
                        // its first frame.
                        newLayoutParams.AddRule(LayoutRules.AlignParentBottom);
                        newLayoutParams.LeftMargin = layoutParams.LeftMargin;
                        newLayoutParams.BottomMargin = layoutParams.BottomMargin;
                        DoneButton.LayoutParameters = newLayoutParams;
                    }

                    //Only perform the animation if the done button is currently visible
                    if (DoneButton.Visibility == ViewStates.Visible)
                    {
                        DoneButton.StartAnimation(_slideDownAnimation);
                    }
                }
            }
        }

        public void Show()
        {
            if (Visibility == ViewStates.Gone)
            {
                this.Visibility = ViewStates.Visible;
                // The layout change for DoneButton waits until the slide up ends, in
                // OnAnimationEnd; here the button only starts animating.
                var show = AnimationUtils.LoadAnimation(Context, Resource.Animation.abc_fade_in);
                show.Duration = AnimationDuration;
                StartAnimation(show);

                //Only perform the animation if the done button is currently visible
                if (DoneButton != null && DoneButton.Visibility == ViewStates.Visible)
                {
                    DoneButton.StartAnimation(_slideUpAnimation);
                }
            }
        }

        public void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Every visibility below comes from the controller's current state; the newSelections
            // argument is not read.
            var controller = ModelManager.CurrentProjectModel.WorkspaceController;

            // In multi-adjust mode Properties is hidden, and Edit Value can only be visible in
            // this mode.
            var isMultiselect = controller.IsModeOn(MID.sknMsgOPENING_MULTI_ADJUST);
            var selections = controller.GetSelections();
            // singleSelection is null unless exactly one item is selected.
            var singleSelection = selections.OnlyOneSelected() ? selections.First() : null;

            // Properties needs a valid message, no multi-adjust mode and a 2D view.
            FindViewById(Resource.Id.buttonProperties).Visibility =
                controller.IsMessageValid(MID.sknMsgSHOW_OBJ_PROPERTIES) && !isMultiselect && !controller.ViewIs3D ?
                    ViewStates.Visible :
                    ViewStates.Gone;

            // Visible only in multi-adjust mode with exactly one selection that is a Staircase.
            FindViewById(Resource.Id.buttonEditValue).Visibility = isMultiselect && singleSelection != null && singleSelection.SktObject.IsA(TID.Staircase) ?
                ViewStates.Visible :
                ViewStates.Gone;

            FindViewById(Resource.Id.buttonIncreasbrimeRelObject).Visibility =
                controller.IsMessageValid(MID.sknMsgINCREASE_OBJECT_VALUE) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonDecreasbrimeRelObject).Visibility =
                controller.IsMessageValid(MID.sknMsgDECREASE_OBJECT_VALUE) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonPerimeterToOK).Visibility =
                controller.IsMessageValid(MID.sknMsgPERIMETER_TO_OK) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonHorizontalCenter).Visibility =
                controller.IsMessageValid(MID.sknMsgCENTER_SELS_HORIZONTAL) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonVerticalCenter).Visibility =
                controller.IsMessageValid(MID.sknMsgCENTER_SELS_VERTICAL) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonCopy).Visibility =
                controller.IsMessageValid(MID.SKE_COPY) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            FindViewById(Resource.Id.buttonAdjustOpening).Visibility =
                controller.IsMessageValid(MID.sknMsgOPENING_ADJUST) ?
                    ViewStates.Visible :
                    ViewStates.Gone;
            // Paste depends only on whether copied items exist, not on the selection, which
            // matches the exception in OnClick.
            FindViewById(Resource.Id.pasteButton).Visibility =
                ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel().CopiedItems.Count > 0
                    ? ViewStates.Visible
                    : ViewStates.Gone;
            // AreAllObjectsRoofs returns false for a null or empty selection, so this button is
            // hidden when nothing is selected.
            FindViewById(Resource.Id.buttonGenerateRooms).Visibility =
                AreAllObjectsRoofs(controller.GetSelectedObjs())
                    ? ViewStates.Visible
                    : ViewStates.Gone;

            FindViewById(Resource.Id.buttonDelete).Visibility =
                controller.IsMessageValid(MID.sknMsgSELECTION_CLEAR) ?
                    ViewStates.Visible :
                    ViewStates.Gone;

            // For example, if only Delete remains visible, the bar is shown; if every button is
            // Gone, it hides.
            if (IsNothingVisible())
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        /// <summary>
        /// Any child that is not Gone counts, so an Invisible child still keeps the bar open.
        /// topLayout?.ChildCount is an int? value, and comparing i with null is false, so a missing
        /// layout counts as having no visible children. The scroll view's first child is the row
        /// that holds the buttons.
        /// </summary>
        private bool IsNothingVisible()
        {
            var topLayout = (FindViewById<HorizontalScrollView>(Resource.Id.topLayout).GetChildAt(0) as ViewGroup);
            for (var i = 0; i < topLayout?.ChildCount; i++)
            {
                if (topLayout.GetChildAt(i).Visibility != ViewStates.Gone)
                {
                    return false;
                }
            }

            var middleLayout = FindViewById<ViewGroup>(Resource.Id.middleLayout);
            for (var i = 0; i < middleLayout?.ChildCount; i++)
            {
                if (middleLayout.GetChildAt(i).Visibility != ViewStates.Gone)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false for null or empty input, and false as soon as any object is not a Roof2.
        /// </summary>
        private bool AreAllObjectsRoofs(Base[] objs)
        {
            if (objs == null || objs.Length == 0) { return false; }

            foreach (var obj in objs)
            {
                if (!obj.IsA(TID.Roof2)) { return false; }
            }

            return true;
        }
    }
}
