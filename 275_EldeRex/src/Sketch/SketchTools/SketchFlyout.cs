/*
 * Base for the sketch tool flyouts, linking the active category's current tool to workspace
 * commands and to a done-button listener. ActivateTool performs the current tool, then marks the
 * category selected and signals the listener according to the tool's done mode. Clicking the
 * active tool while the tools are hidden reopens them, ends the running tool and may restart it.
 * SendSketchMessage is the shared path by which tools reach the workspace controller.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.AndroidShared.Interfaces;
using static EldeRex.AndroidShared.ModelManager;
using EldeRex.Sketch.SketchWorkspace;
using Sketch.Interface;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
  public abstract class SketchFlyout : FlyoutMenu, View.IOnClickListener, Animation.IAnimationListener, CategoryBar.IOnCategorySelectedListener, IDoneSelectionStateListener
  {
    private IDoneSelectionStateListener _doneStateListener;

    protected SketchFlyout(Context context) : base(context)
    {
    }

    protected SketchFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected SketchFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
    }

    protected abstract void LogToolSelected(SketchToolData toolData);

    /// <summary>
    /// False when the active category has no current tool or when that tool is not a
    /// SketchToolData.
    /// </summary>
    private bool ActiveToolUsesDoneMode => (ActiveCategory.CurrentTool as SketchToolData)?.UsesDoneMode ?? false;

    public void SetDoneStateListener(IDoneSelectionStateListener listener)
    {
      _doneStateListener = listener;
    }

    public static void SendSketchMessage(MESSAGE_ID message, List<object> data)
    {
      var sketchEditModel = CurrentProjectModel.WorkspaceModel.Workspace as AndroidWorkspace;
      var renderView = sketchEditModel?.WorkspaceView as SketchRenderView;
      // InitUIInfoOffScreen is called only when the workspace has a SketchRenderView, but the
      // message goes to the controller either way.
      renderView?.InitUIInfoOffScreen();

      CurrentProjectModel.WorkspaceController.SendSketchMessage(message, data);
    }

    public override void BroadcastActiveColor(int colorId)
    {
      var intent = new Intent(".SketchEditView.SetAnnotationColor");
      intent.PutExtra(".SketchEditView.ActiveColor", colorId);
      LocalBroadcastManager.GetInstance(Context).SendBroadcast(intent);
    }

    public override void PerformActiveToolIfRepeatable()
    {
      if (ActiveCategory.CurrentTool != null)
      {
        // Wall and fence tools are never re-run here, even when they use done mode.
        if ((ActiveCategory.CurrentTool as Sketch2DTool)?.Message == MESSAGE_ID.SKE_WALL
            || (ActiveCategory.CurrentTool as Sketch2DTool)?.Message == MESSAGE_ID.SKE_FENCE)
        {
          return;
        }
      }

      // A done-mode tool is started again right away, and the listener is told to show its done
      // state.
      if (ActiveToolUsesDoneMode)
      {
        ActiveCategory.Selected = true;
        ActiveCategory.CurrentTool.PerformTool();
        _doneStateListener?.OnDoneSelectionStateChange(true);
      }
    }

    public override void RestoreState(Bundle inState)
    {
      base.RestoreState(inState);

      // After a restore from saved state, a selected done-mode category asks the listener to show
      // the done state again.
      if (inState != null && ActiveCategory.Selected && _doneStateListener != null && ActiveToolUsesDoneMode)
      {
        _doneStateListener.OnDoneSelectionStateChange(true);
      }
    }

    protected override void HandleActiveCategoryChanged(CategoryButton previousCategory, CategoryButton activeCategory)
    {
    }

    protected override void OnClickActiveTool()
    {
      if (!FlyoutToolsViewer.IsVisible())
      {
        ShowAllTools();
        ActiveCategory.Selected = false;
        if (_doneStateListener != null && ActiveToolUsesDoneMode)
        {
          _doneStateListener.OnDoneSelectionStateChange(false);
        }
        SendSketchMessage(MESSAGE_ID.brimeRelMessage_EndActivbrimeRelTool);
        PerformActiveToolIfRepeatable();
      }
      else
      {
        ActivateTool();
      }
    }

    protected override void ActivateTool(bool hideToolsAndCategories = true)
    {
      if (hideToolsAndCategories)
      {
        HideToolsAndCategories();
      }

      if (ActiveCategory.CurrentTool == null)
      {
        return;
      }
      ActiveCategory.CurrentTool.PerformTool();
      if (ActiveToolUsesDoneMode)
      {
        ActiveCategory.Selected = true;
        _doneStateListener?.OnDoneSelectionStateChange(true);
      }
      else
      {
        // Tools that are not in done mode keep the category selected only if they use the active
        // state, as Sketch2DTool and SketchSymbolTool do but SketchCamTool does not.
        ActiveCategory.Selected = ActiveCategory.CurrentTool.UsesActiveState;
        _doneStateListener?.OnDoneSelectionStateChange(false);
      }
    }
    protected override void OnClickLabeledButton(XactLabeledImage xactLabeledImage)
    {
      base.OnClickLabeledButton(xactLabeledImage);
      LogToolSelected(xactLabeledImage.ToolData as SketchToolData);
    }

    protected static void SendSketchMessage(MESSAGE_ID message)
    {
      SendSketchMessage(message, null);
    }

    public void OnDoneSelectionStateChange(bool visible)
    {
      // Only a request to show the done state is handled: it deselects the category, ends the
      // running tool, and passes false on to the outer listener.
      if (visible)
      {
        ActiveCategory.Selected = false;
        SendSketchMessage(MESSAGE_ID.brimeRelMessage_EndActivbrimeRelTool);
        _doneStateListener.OnDoneSelectionStateChange(!visible);
      }
    }
  }
}
