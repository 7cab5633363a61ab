namespace Ixrerio.UI.EWD
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.IO;

  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.Docking;

  using Core.UI;
  using Core.UI.Extended;
#if false // Nothing makes it a docking control's factory; it builds on Telerik docking internals the stand-in lacks (DefaultGeneratedItemsFactory, ToolWindow.OnDragEnd, DockingLogicalTreeHelper, pane pinning and auto-hide sizes).

  /// <summary>
  /// Custom docking factory to enable isolation of tool windows floated/pinned.
  /// </summary>  
  public class CustomDockingFactory : DefaultGeneratedItemsFactory
  {
    /// <summary>
    /// Create a custom tool window
    /// </summary>
    public override ToolWindow CreateToolWindow()
    {
      // The docking control builds every tool window through this factory, so each one is a
      // CustomToolWindow.
      return new CustomToolWindow();
    }
  }

  /// <summary>
  /// Custom tool window that fixes a crashing bug when docked with the rest and then orphaned
  /// </summary>
  public class CustomToolWindow : ToolWindow
  {
    protected override void OnDragEnd(System.Windows.Point globalMousePosition, bool isCancel, bool isResize)
    {
      // The check runs after the base drag has finished, so it sees the panes' floating state as
      // the drag left them.
      this.Dispatcher.BeginInvoke(new Action(() =>
     {
      // Check if any of the panes in this window are floating
      var splitContainer = this.Content as RadSplitContainer;
      var haveFloating = false;
      if (splitContainer != null)
      {
        foreach (var item in splitContainer.Items)
        {
          var group = item as RadPaneGroup;
          if (group != null)
          {
            foreach (var singlePane in group.Items)
            {
              var pane = singlePane as RadPane;
              if (pane != null)
              {
                if (pane.IsFloating)
                {
                  haveFloating = true;
                  break;
                }
              }
            }
            if (haveFloating)
            {
              break;
            }
          }
        }
      }

      // Only an Xm8Docking parent can reload the saved layout; any other parent is left as it is.
      var parent = DockingLogicalTreeHelper.GetParentDocking(this) as Xm8Docking;
      if (parent == null)
      {
        return;
      }

      // If a pane is floating, the last saved layout is restored. If none is, the current layout
      // is saved to Tag for the next restore.
      if (haveFloating)
      {
        // Pin the panes that we were currently floating. These will become docked.
        var pinnedItems = new List<RadPane>();
        var widths = new List<double>();
        var heights = new List<double>();
        foreach (var item in parent.Items)
        {
          var horizontalContainer = item as RadSplitContainer;
          if (horizontalContainer != null)
          {
            foreach (var singleItem in horizontalContainer.Items)
            {
              var group = singleItem as RadPaneGroup;
              if (group != null)
              {
                // The three lists share one index, so entry ii in widths and heights belongs to
                // pinnedItems[ii].
                foreach (var pane in group.EnumeratePanes())
                {
                  if ((pane != null) && !pane.IsPinned)
                  {
                    pinnedItems.Add(pane);
                    widths.Add(pane.AutoHideWidth);
                    heights.Add(pane.AutoHideHeight);
                    // Panes are pinned before the layout reload so the reload treats them as
                    // docked.
                    pane.IsPinned = true;
                  }
                }
              }
            }
          }
        }

        // Now, restore the layout, this way the screen is refreshed and everything is in place again.
        var lastLayout = parent.Tag as byte[];
        if (lastLayout != null)
        {
          // Tag only holds bytes after a drag that ended with nothing floating. Until then no
          // layout is restored and the panes are only unpinned again.
          parent.SafeLoadLayout(lastLayout);
          parent.Focus();
        }

        // un-pin the panes that we pinned so the stay floating... but keep the sizes and positions
        if (pinnedItems.Count > 0)
        {
          for (var ii = 0; ii < pinnedItems.Count; ii++)
          {
            var pane = pinnedItems[ii];
            // The auto-hide sizes are written back after unpinning so each pane keeps the size it
            // had before the reload.
            pane.IsPinned = false;
            pane.AutoHideWidth = widths[ii];
            pane.AutoHideHeight = heights[ii];
          }
        }
      }
      else
      {
        // Save the current layout
        var wholeArea = new MemoryStream();
        try
        {
          parent.SaveLayout(wholeArea);
          var saveBytes = wholeArea.ToArray();
          // Tag holds the only saved copy of the layout, and each drag that ends with nothing
          // floating replaces it.
          parent.Tag = saveBytes;
        }
        finally
        {
          if (wholeArea != null)
          {
            wholeArea.Dispose();
          }
        }
      }
     }));

      base.OnDragEnd(globalMousePosition, isCancel, isResize);
    }
  }

#endif

  /// <summary>
  /// Custom radpane that overides the mouse enter to only change the visual state
  /// </summary>
  public class CustomRadPane : RadPane
  {
    /// <summary>
    /// Override mouse enter to disable the docking interaction
    /// </summary>
    /// 
    /// <param name="e">event</param>
    protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
    {
      // The base handler is not called, so entering the pane only updates its visual state.
      this.ChangeVisualState(true);
    }
  }
}
