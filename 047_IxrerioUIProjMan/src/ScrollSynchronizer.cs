/*
 * Attached properties that keep WPF ScrollViewers in a named group at the same horizontal and
 * vertical offsets. Static maps record each registered viewer's group and each group's last
 * offsets. A viewer joining a group adopts the stored offsets, or seeds them with its own if the
 * group is new. When a driving viewer scrolls, its offsets are stored and pushed to every other
 * viewer in the group. Unloaded unregisters a viewer and Loaded registers it again. Viewers set
 * through ScrollGroup always drive; SynchronizedScrollViewer ones drive only when Master.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.UI.ProjMan {
public class ScrollSynchronizer : DependencyObject {
    /// <summary>
    /// Plain string group name; any viewer set this way both follows and drives its group.
    /// </summary>
    public static readonly DependencyProperty ScrollGroupProperty =
        DependencyProperty.RegisterAttached("ScrollGroup", typeof (string), typeof (ScrollSynchronizer),
            new PropertyMetadata(OnScrollGroupChanged));

    /// <summary>
    /// Richer alternative carrying a group plus a ScrollBehavior that decides whether the viewer
    /// drives.
    /// </summary>
    public static readonly DependencyProperty SynchronizedScrollViewerProperty =
        DependencyProperty.RegisterAttached("SynchronizedScrollViewer", typeof (SynchronizedScrollViewer),
            typeof (ScrollSynchronizer), new PropertyMetadata(OnSynchronizedScrollViewerChanged));

    /// <summary>
    /// Registered viewers and their groups. A viewer has a ScrollChanged handler only while it is
    /// in here.
    /// </summary>
    private static Dictionary<ScrollViewer, string> scrollViewers = new Dictionary<ScrollViewer, string>();
    /// <summary>
    /// Last known offsets per group. Entries are never removed, so a group keeps its position after
    /// all its viewers unload and restores it when one joins again.
    /// </summary>
    private static Dictionary<string, double> horizontalScrollOffsets = new Dictionary<string, double>();
    private static Dictionary<string, double> verticalScrollOffsets = new Dictionary<string, double>();

    public static void SetScrollGroup([NotNull] DependencyObject obj, [NotNull] string scrollGroup) {
        obj.SetValue(ScrollGroupProperty, scrollGroup);
    }

    public static void SetSynchronizedScrollViewer([NotNull] DependencyObject obj,
        [NotNull] SynchronizedScrollViewer ssv) {
        obj.SetValue(SynchronizedScrollViewerProperty, ssv);
    }

    [NotNull]
    public static string GetScrollGroup([NotNull] DependencyObject obj) {
        return (string)obj.GetValue(ScrollGroupProperty);
    }


    /// <summary>
    /// Only ScrollViewer targets are handled; other objects just store the value.
    /// </summary>
    private static void OnSynchronizedScrollViewerChanged([NotNull] DependencyObject d,
        [NotNull] DependencyPropertyChangedEventArgs e) {
        var scrollViewer = d as ScrollViewer;
        if (scrollViewer != null) {
            // Remove the scroll viewer from its current group.
            if (scrollViewers.ContainsKey(scrollViewer)) {
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
                scrollViewers.Remove(scrollViewer);
            }
        }
        var newSsv = e.NewValue as SynchronizedScrollViewer;
        if (newSsv != null && scrollViewer != null) {
            // The first viewer of a group sets the group's starting offsets; later viewers jump to
            // the stored ones.
            if (horizontalScrollOffsets.Keys.Contains(newSsv.Group))
                scrollViewer.ScrollToHorizontalOffset(horizontalScrollOffsets[newSsv.Group]);
            else
                horizontalScrollOffsets.Add(newSsv.Group, scrollViewer.HorizontalOffset);
            if (verticalScrollOffsets.Keys.Contains(newSsv.Group))
                scrollViewer.ScrollToVerticalOffset(verticalScrollOffsets[newSsv.Group]);
            else
                verticalScrollOffsets.Add(newSsv.Group, scrollViewer.VerticalOffset);
            scrollViewers.Add(scrollViewer, newSsv.Group);

            // Viewers that are not Master follow the group but never drive it, as no
            // handler is attached.
            if (newSsv.ScrollBehavior == ScrollBehavior.Master)
                scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            // Detaching first keeps a single Loaded and Unloaded handler when the property is set
            // more than once.
            scrollViewer.Loaded -= ScrollViewer_Loaded;
            scrollViewer.Loaded += ScrollViewer_Loaded;
            scrollViewer.Unloaded -= ScrollViewer_Unloaded;
            scrollViewer.Unloaded += ScrollViewer_Unloaded;
        }
    }

    private static void OnScrollGroupChanged([NotNull] DependencyObject d,
        [NotNull] DependencyPropertyChangedEventArgs e) {
        var scrollViewer = d as ScrollViewer;
        if (scrollViewer != null) {
            // An empty or null old group means there was nothing to leave.
            if (!string.IsNullOrEmpty((string)e.OldValue) && scrollViewers.ContainsKey(scrollViewer)) {
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
                scrollViewers.Remove(scrollViewer);
            }

            // Clearing the group to null or empty only removes the viewer.
            if (!string.IsNullOrEmpty((string)e.NewValue)) {
                if (horizontalScrollOffsets.Keys.Contains((string)e.NewValue))
                    scrollViewer.ScrollToHorizontalOffset(horizontalScrollOffsets[(string)e.NewValue]);
                else
                    horizontalScrollOffsets.Add((string)e.NewValue, scrollViewer.HorizontalOffset);
                if (verticalScrollOffsets.Keys.Contains((string)e.NewValue))
                    scrollViewer.ScrollToVerticalOffset(verticalScrollOffsets[(string)e.NewValue]);
                else
                    verticalScrollOffsets.Add((string)e.NewValue, scrollViewer.VerticalOffset);
                scrollViewers.Add(scrollViewer, (string)e.NewValue);

                scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
                scrollViewer.Loaded -= ScrollViewer_Loaded;
                scrollViewer.Loaded += ScrollViewer_Loaded;
                scrollViewer.Unloaded -= ScrollViewer_Unloaded;
                scrollViewer.Unloaded += ScrollViewer_Unloaded;
            }
        }
    }

    /// <summary>
    /// Unregistering on unload stops a viewer that is no longer shown from being scrolled or from
    /// driving.
    /// </summary>
    private static void ScrollViewer_Unloaded(object sender, RoutedEventArgs e) {
        var scrollViewer = (ScrollViewer)sender;
        if (scrollViewers.ContainsKey(scrollViewer)) {
            scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            scrollViewers.Remove(scrollViewer);
        }
    }

    /// <summary>
    /// Puts a viewer back after it was unloaded, using whichever of the two properties is set. A
    /// SynchronizedScrollViewer takes precedence over ScrollGroup.
    /// </summary>
    private static void ScrollViewer_Loaded(object sender, RoutedEventArgs e) {
        var scrollViewer = (ScrollViewer)sender;
        var ssv = scrollViewer.GetValue(SynchronizedScrollViewerProperty) as SynchronizedScrollViewer;
        string group = ssv != null ? ssv.Group : GetScrollGroup(scrollViewer);
        // A viewer that is still registered is skipped. This is the case on its first load after a
        // property change already added it.
        if (string.IsNullOrEmpty(group) || scrollViewers.ContainsKey(scrollViewer))
            return;
        if (horizontalScrollOffsets.Keys.Contains(group))
            scrollViewer.ScrollToHorizontalOffset(horizontalScrollOffsets[group]);
        if (verticalScrollOffsets.Keys.Contains(group))
            scrollViewer.ScrollToVerticalOffset(verticalScrollOffsets[group]);
        scrollViewers.Add(scrollViewer, group);
        // A SynchronizedScrollViewer that is not Master again follows without driving.
        if (ssv == null || ssv.ScrollBehavior == ScrollBehavior.Master)
            scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
    }

    private static void ScrollViewer_ScrollChanged([NotNull] object sender, [NotNull] ScrollChangedEventArgs e) {
        // ScrollChanged also fires when only the extent or viewport changes; those events move
        // nothing and are ignored.
        if (e.VerticalChange != 0 || e.HorizontalChange != 0) {
            var changedScrollViewer = sender as ScrollViewer;
            Scroll(changedScrollViewer);
        }
    }

    /// <summary>
    /// Only reached for registered viewers, since the handler is attached only alongside
    /// registration and removed with it.
    /// </summary>
    private static void Scroll([NotNull] ScrollViewer changedScrollViewer) {
        // Store the current offset of each scroll viewer.
        string group = scrollViewers[changedScrollViewer];
        verticalScrollOffsets[group] = changedScrollViewer.VerticalOffset;
        horizontalScrollOffsets[group] = changedScrollViewer.HorizontalOffset;

        // Check all the other scroll viewers and scroll them
        // if they are in the same group.
        foreach (var scrollViewer in scrollViewers.Where(s => s.Value == group && s.Key != changedScrollViewer)) {
            // The comparisons stop echoes. If A scrolls to 120, B is moved to 120. When B's own
            // ScrollChanged then calls back in, A is already at 120 and gets no call.
            if (scrollViewer.Key.VerticalOffset != changedScrollViewer.VerticalOffset)
                scrollViewer.Key.ScrollToVerticalOffset(changedScrollViewer.VerticalOffset);
            if (scrollViewer.Key.HorizontalOffset != changedScrollViewer.HorizontalOffset)
                scrollViewer.Key.ScrollToHorizontalOffset(changedScrollViewer.HorizontalOffset);
        }
    }
}

/// <summary>
/// Settings object given to SetSynchronizedScrollViewer. Group selects the shared offsets and
/// ScrollBehavior decides whether the viewer drives.
/// </summary>
public class SynchronizedScrollViewer {
    private ScrollBehavior scrollBehavior;

    private string group;

    private ScrollViewer scrollViewer;


    public string Group {
        [NotNull]
        get { return group; }
        [NotNull]
        set { group = value; }
    }

    public ScrollViewer ScrollViewer {
        [NotNull]
        get { return scrollViewer; }
        [NotNull]
        set { scrollViewer = value; }
    }

    public ScrollBehavior ScrollBehavior {
        [NotNull]
        get { return scrollBehavior; }
        [NotNull]
        set { scrollBehavior = value; }
    }
}
}
